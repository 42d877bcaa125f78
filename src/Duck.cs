/*
 * Flies a duck diagonally upward from just below the bottom bound, heading toward the camera's
 * centre side, and removes it once it is well above the top. A hit scores points and, after a
 * short pause, makes the duck fall and destroy itself. Start finds the manager, camera and sound
 * objects by name, and the bounds follow camera pans.
 */
using UnityEngine;

public class Duck: MonoBehaviour {
	public Vector2 direction= new Vector2();
	public Transform hitBirdEfect;
	private float boundLeft;
	private float boundRight;
	private float boundTop;
	private float boundBottom;

	private GM_Game gm;
	private Camera camera;
	private SoundsManager sm;
	
	private Quaternion rotationStart;
	private Quaternion rotationEnd;
	
	private Animator anim;
	
	private Dictionaries.GameMode gameMode;

	private bool isPause = false;
	public bool isHit = false;
	
	private float validCameraX;
	private float timer = 0f;

	private float speed = 2.4f;
	private int points = 150;
	private float hitTimer = 0.7f;

	void Awake() {
		gameMode = GamePrefs.GetGameMode ();
	}
	
	// Use this for initialization
	void Start () {
		gm = GameObject.Find ("_GM").GetComponent<GM_Game> ();
		camera = GameObject.Find ("MainCamera").GetComponent<Camera> ();
		sm = GameObject.Find ("SoundsManager").GetComponent<SoundsManager> ();
		anim = gameObject.GetComponent<Animator>();
		SetBound ();
		Vector3 p = transform.parent.position;
		p.x = Random.Range(boundLeft,boundRight);
        p.y = boundBottom-1f;
		transform.position = p;
		
		// A duck starting right of the camera centre flies up and left with a mirrored sprite; (1,
		// 2) normalised is about (0.45, 0.89), so at speed 2.4 it climbs about 2.15 units per
		// second.
		direction = p.x>camera.transform.position.x?
			new Vector2(-1f,2f).normalized: new Vector2(1f,2f).normalized;
		if (p.x > camera.transform.position.x) {
			transform.localScale = new Vector3(-1f,1f,1f);
		}									
	}
	
	private void SetBound() {
		float camOrt = camera.orthographicSize;
		float camHalfWidth = camOrt * Screen.width / Screen.height;
		boundLeft = camera.transform.position.x - camHalfWidth + 0.5f;
		boundTop = camera.transform.position.y + camOrt - 0.5f; 
		boundRight = camera.transform.position.x + camHalfWidth - 0.5f;
		boundBottom = camera.transform.position.y - camOrt + 3.5f;
		validCameraX = camera.transform.position.x;
	}

	// Update is called once per frame
	void Update () {

		if (isPause) {
			return;
		}
		
		if(validCameraX != camera.transform.position.x){ //camera pan action has changed the boundary
			SetBound();
		}

		if (isHit) {
			hitTimer -= Time.deltaTime;
			// After 0.7 s the duck drops at 3 units per second and is destroyed 3 units below the
			// bottom bound.
			if (hitTimer < 0f) {
				anim.SetBool("Fall", true);
				transform.position = transform.position + new Vector3(0f, -3f*Time.deltaTime, 0f);
				transform.rotation = Quaternion.identity;
				if (transform.position.y < (boundBottom-3f)) {
					// The duck destroys itself directly, not through BirdsManager.DestroyBird.
					Destroy(this.gameObject);
				}
			}

		} else {
			timer += Time.deltaTime;	
			transform.position = transform.position + (Vector3)direction * speed * Time.deltaTime; 
			if (transform.position.y > (boundTop + 3f)) {
				Destroy(this.gameObject);
			}
		}		
	}

	public void Hit() {
		if (!isHit) {
			anim.SetBool("Hit", true);
			isHit = true;
			sm.PlayBird();
			// Unlike Bird.Hit, this adds only score: no kill counts and no timer bonus.
			gm.bm.score += points;
			gm.gameHud.Refresh();
			Instantiate(hitBirdEfect, transform.position, Quaternion.identity);
		}
	}
	
	public void SetPause(bool p) {
		isPause = p;
		anim.enabled=!p;
	}

	public void ShootHear(Vector3 p) {
	}
}
