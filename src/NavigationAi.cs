/*
 * Sends this object's navigation agent toward _destination once, at Start. An object without an
 * agent logs an error, and a null destination leaves the agent idle.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavigationAi : MonoBehaviour
{
   
    [SerializeField]
    public Transform _destination;
    NavMeshAgent _navMeshAgent;
    // Start is called before the first frame update
    void Start()
    {
        _navMeshAgent = this.GetComponent<NavMeshAgent>();
       
        if(_navMeshAgent==null)
        {
            Debug.LogError("GameObject Dosenot Have NavMeshAgent"+gameObject.name);
        }
        
        else
        {
            SetDestination();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void SetDestination()
    {
        if(_destination!=null)
        {
            // The position is read only once, so the agent does not follow the destination if it
            // moves later.
            _navMeshAgent.SetDestination(_destination.position);
        }
    }
}
