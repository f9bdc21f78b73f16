using UnityEngine;

public class HideMurderPlace : MonoBehaviour
{

    public GameObject beretta;
    public GameObject triigerForPistol;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Player reveal the pistol.
        if (other.gameObject.CompareTag("Player"))
        {
            beretta.SetActive(true);
            triigerForPistol.SetActive(true);
            // Turning this trigger off keeps it from firing again.
            gameObject.SetActive(false);

        }
    }
}
