using UnityEngine;

/// <summary>
/// Turns this object toward the target every frame.
/// </summary>
public class LookAt : MonoBehaviour
{

    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target);
    }
}
