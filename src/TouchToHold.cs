/*
 * Lets the player pick up a pistol by tapping it. Each click casts a ray from myCamera, and a hit
 * on a Pistol-tagged object hides two HUD markers. The same hit shows the held pistol and swaps
 * the target point from actualPoint to policeStationPoint.
 */
using UnityEngine;

public class TouchToHold : MonoBehaviour {
	public Camera myCamera;
	public GameObject pistol,policeStationPoint,actualPoint,hudSystem;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0) && gameObject.activeInHierarchy) { 
			Ray ray = myCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// Raycast reports only the nearest collider, so a pistol behind another collider
			// cannot be picked.
			if (Physics.Raycast(ray, out hit))
			{
				print (hit.transform.name);
				if(hit.transform.CompareTag("Pistol")){
					// The HUD list needs at least six entries, because entries 4 and 5 are hidden
					// by turning off distance and zeroing alpha.
					GameObject.Find ("HudSystem").GetComponent<bl_HudManager> ().Huds [4].ShowDistance = false;
					GameObject.Find ("HudSystem").GetComponent<bl_HudManager> ().Huds [5].ShowDistance = false;
					GameObject.Find ("HudSystem").GetComponent<bl_HudManager> ().Huds [4].m_Color.a = 0;
					GameObject.Find ("HudSystem").GetComponent<bl_HudManager> ().Huds [5].m_Color.a = 0;
					GameObject.Find ("Controller").GetComponent<GamePlayController> ().BtnClickSound ();
					pistol.transform.localScale = new Vector3 (0.25f, 0.25f, 0.25f);
					// Deactivating the tapped pistol keeps it from being hit again.
					hit.transform.gameObject.SetActive (false);
					pistol.SetActive (true);
					actualPoint.SetActive (false);
					policeStationPoint.SetActive (true);
				}
			}
		}
	}
}
