/*
 * Drifts a background cloud leftward at a random speed. Once it passes the left edge, it moves
 * back past the right edge at a new height and speed, with bounds that follow camera pans.
 */
using UnityEngine;

public class Cloud: MonoBehaviour {
	public Camera camera;
	
	private float boundLeft;
	private float boundRight;
	private float boundTop;
	
	private float speed = -0.1f;
	private bool isPause;
	private float validCameraX;
	
	void Start() {
		SetBound ();
		// Reset picks the speed, and the x it sets is then replaced, so clouds begin scattered
		// instead of lined up past the right edge.
		Reset ();
		
		transform.position = new Vector3(Random.Range(-8.8f, 8.8f), Random.Range(1.52f, boundTop), transform.position.z);
	}
	
	private void SetBound() {
		float camOrt = camera.orthographicSize;
		float camHalfWidth = camOrt * Screen.width / Screen.height;
		boundLeft = camera.transform.position.x - camHalfWidth + 0.5f;
		boundRight = camera.transform.position.x + camHalfWidth - 0.5f;
		boundTop = camera.transform.position.y + camOrt - 0.5f;
		validCameraX = camera.transform.position.x;
	}
	
	private void Reset() {
		transform.position = new Vector3(boundRight + 2f, Random.Range(1.52f, boundTop), transform.position.z);
		speed = Random.Range(-0.25f, -0.05f);
	}
	
	void Update() {
		if (isPause) {
			return;
		}

		if (validCameraX != camera.transform.position.x) {
			SetBound();
		}
		transform.position += new Vector3(speed * Time.deltaTime, 0f, 0f);
		// The cloud is recycled only once it is 2 units past the left bound.
		if (transform.position.x + 2f < boundLeft) {
			Reset();
		}
	}
	
	public void SetPause(bool b) {
		isPause = b;
	}

}
