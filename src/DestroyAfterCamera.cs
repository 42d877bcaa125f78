/*
 * Destroys the object once it is more than distance units to the left of the object named
 * MainCamera, checked every frame.
 */
using UnityEngine;
public class DestroyAfterCamera : MonoBehaviour {
    private GameObject camPosition;
	private float distance = 15;
	// Use this for initialization
	void Start () {
		camPosition = GameObject.Find("MainCamera");
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x - camPosition.transform.position.x < -distance)
			Destroy(gameObject);
	}
}
