using UnityEngine;

public class HideObjectivePanel : MonoBehaviour
{
    public GameObject information;
    public GameObject hint1;
    public GameObject hint2;

    // Start is called before the first frame update
    void Start()
    {
        // Hide is found by name; renaming it silently breaks both delayed calls.
        Invoke("Hide", 10f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartHide()
    {
        // Hide may then run twice, which repeats the same toggles.
        Invoke("Hide", 5f);
    }

    private void Hide()
    {
        hint1.SetActive(false);
        hint2.SetActive(false);
        information.SetActive(true);
    }
}
