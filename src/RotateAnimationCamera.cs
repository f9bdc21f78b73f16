using UnityEngine;

/// <summary>
/// Faces the target while sliding right one unit per second, so the camera circles around it.
/// </summary>
public class RotateAnimationCamera : MonoBehaviour {
	public Transform target;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (target);
		transform.Translate (Vector3.right * Time.deltaTime);
	}
}
