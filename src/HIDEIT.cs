using UnityEngine;

public class HIDEIT : MonoBehaviour
{
    public GameObject pistol;
    public GameObject particle;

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
        if (other.gameObject.CompareTag("Player"))
        {
            particle.SetActive(false);
            pistol.SetActive(true);
            // Pistol needs a TweenScale component, or this throws.
            pistol.GetComponent<TweenScale>().enabled = true;
            // Disabling this trigger makes the swap happen once.
            gameObject.SetActive(false);

        }
    }
}
