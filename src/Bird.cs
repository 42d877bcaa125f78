using UnityEngine;

public class Bird: MonoBehaviour {
	public Vector2 direction;
	public Vector2 directionEnd;		

	public Transform hitBirdEfect;
	public Transform teleportOutEfect;
	public Transform teleportInEfect;

	public int points = 150;
	public float speed = 0.04f;
	public float rotationSpeed = 10f;
	public float onScreenTimer = 7f;
	private float soundPlayTimer;

	public bool sinusMove = false;
	public bool teleport = false;

	public bool fear = false;

	private float changeDirectionTimer = 4f;
	private float rotationTimer = 1f;
	private float hitTimer = 0.7f;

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

	private bool isPause;
	public bool isHit;

	private float validCameraX;
	private float timer;

    public float acceleration;

	void Awake() {
		gameMode = GamePrefs.GetGameMode ();
	}

	// Use this for initialization
	void Start () {
		gm = GameObject.Find ("_GM").GetComponent<GM_Game> ();
		camera = GameObject.Find ("MainCamera").GetComponent<Camera> ();
		sm = GameObject.Find ("SoundsManager").GetComponent<SoundsManager> ();
		anim = gameObject.GetComponent<Animator> ();
		SetBound ();

		//Get initial push vector
		direction = new Vector2 (Random.Range (-1f, 1f), Random.Range (-1f, 1f)).normalized;
		directionEnd = direction;
		RefreshRotation (new Vector2 (Random.Range (-1f, 1f), Random.Range (-1f, 1f)).normalized);

		//Get initial change duration
		//Get initial spawn postion
		changeDirectionTimer = Random.Range (2f, 6f);
		soundPlayTimer = Random.Range (0f, 4f);

		Vector3 p= transform.parent.position;
		switch (Random.Range(0,4)) {
		case 0:
			p.x = Random.Range(boundLeft,boundRight);
			p.y = boundTop+1f;
			break;
		case 1:
			p.x = Random.Range(boundLeft,boundRight);
			p.y = boundBottom-1f;
			break;
		case 2:
			p.y = Random.Range(boundTop,boundBottom);
			p.x = boundLeft-1f;
			break;
		case 3:
			p.y = Random.Range(boundTop,boundBottom);
			p.x = boundRight+1f;
			break;
		}
		transform.position = p;


    }

    //Set boundary of birds' fly restriction, and record camera.x position that is rendered
    private void SetBound() {
		float camOrt = camera.orthographicSize;
		float camHalfWidth = camOrt * Screen.width / Screen.height;
		boundLeft = camera.transform.position.x - camHalfWidth + 0.5f;
		boundTop = camera.transform.position.y + camOrt - 0.5f;
		boundRight = camera.transform.position.x + camHalfWidth - 0.5f;
		boundBottom = camera.transform.position.y - camOrt + 3.5f;
		validCameraX = camera.transform.position.x;
	}

	//Calculate the target rotation for the given direction
	//Saved to attached property: directionEnd
	private void RefreshRotation (Vector2 dir) {
		directionEnd = dir;
		rotationStart = transform.rotation;
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		rotationEnd = Quaternion.Euler (0f, 0f, angle);
		rotationTimer = 0f;
	}

	// Update is called once per frame
	void Update () {
		float localSpeed = speed * Time.deltaTime; 
		if (isPause) {
			return;
		}

		if (validCameraX != camera.transform.position.x) { //camera pan action has changed the boundary
			SetBound ();
		}

		if (isHit) {
			hitTimer -= Time.deltaTime;
			if (hitTimer < 0f) {
				transform.position += new Vector3(0f, -3f * Time.deltaTime, 0f);
				transform.rotation = Quaternion.identity;
				transform.Rotate(new Vector3(0,0,270));
				if (transform.position.y < (boundBottom - 3f)) {
					gm.bm.DestroyBird(GetComponent<Bird>());
				}
			}
		} else {
			timer += Time.deltaTime;
			if (sinusMove) {
				Vector3 dir = new Vector3(
							(direction.x + Mathf.Sin(timer * 5.1f) * direction.y),
								(direction.y + Mathf.Sin(timer * 5.1f) * direction.x), 0f
				).normalized;

				transform.position += dir * (localSpeed + localSpeed * acceleration * 0.5f); 
				//acceleration is updated by ShootHear(Vector3 position)
				RefreshRotation(dir);
			} 
			else {
				transform.position += (Vector3)this.direction * (localSpeed + localSpeed * this.acceleration * 0.5f);
			}

			if (acceleration > 0f) {
				acceleration -= Time.deltaTime;
				if (acceleration < 0f) {
					acceleration = 0f;
				}
			}

			if (onScreenTimer > 0f) {
				changeDirectionTimer -= Time.deltaTime;
				if (changeDirectionTimer < 0f) {
					if (teleport) {
						Instantiate(teleportOutEfect, transform.position, Quaternion.identity);
						transform.position = new Vector3(Random.Range(boundLeft, boundRight),
						                                 Random.Range(boundBottom, boundTop),
						                                 transform.position.z);
						Instantiate(teleportInEfect, transform.position, Quaternion.identity);
						RefreshRotation(new Vector2(Random.Range(-1f, 1f),
						                            Random.Range(-1f, 1f)).normalized);
					} else {
						RefreshRotation(new Vector2(Random.Range(-1f, 1f),
						                            Random.Range(-1f, 1f)).normalized);
					}
					changeDirectionTimer = Random.Range(2f, 6f);
				}

				if (transform.position.x > boundRight && this.directionEnd.normalized.x > 0f       ) {
					//if the bird exceeds the right border line, and the bird's final direction is still rightward
					RefreshRotation(new Vector2(Random.Range(-1f, 0f),                 //x -> leftward
					                            Random.Range(-1f, 1f)).normalized);	   //y boundary not touched
				} else if (transform.position.x < boundLeft && this.directionEnd.normalized.x < 0f ) {
					//if the bird exceeds the left border line, and the bird's final direction is still leftward
					RefreshRotation(new Vector2(Random.Range(0f, 1f),				   //x -> rightward
					                            Random.Range(-1f, 1f)).normalized);	   //y boundary not touched
				}
				if (transform.position.y > boundTop && this.directionEnd.normalized.y > 0f       ) {
					//if the bird exceeds the top border line, and the bird's final direction is still upward
					RefreshRotation(new Vector2(Random.Range(-1f, 1f),				   //x boundary not touched
					                            Random.Range(-1f, 0f)).normalized);	   //y -> downward
				} else if (transform.position.y < boundBottom && this.directionEnd.normalized.y < 0f ) {
					//if the bird exceeds the bottom border line, and the bird's final direction is still downward
					RefreshRotation(new Vector2(Random.Range(-1f, 1f),				   //x boundary not touched
					                            Random.Range(0f, 1f)).normalized);     //y -> upward
				}

				if (rotationTimer < 1f) {
					rotationTimer += rotationSpeed * Time.deltaTime;
					transform.rotation = Quaternion.Lerp(rotationStart,
					                                     rotationEnd, rotationTimer);
					direction = transform.rotation * Vector3.right;
					if (direction.x > 0f) {
						transform.localScale = new Vector3( 1f, 1f, 1f);
					} else {
						transform.localScale = new Vector3( 1f,-1f, 1f);
					}
				}

			}
			else if (transform.position.x > boundRight + 1f) {
				gm.bm.DestroyBird(GetComponent<Bird>());
			} else if (transform.position.x < boundLeft - 1f) {
				gm.bm.DestroyBird(GetComponent<Bird>());
			} else if (transform.position.y > boundTop + 1f) {
				gm.bm.DestroyBird(GetComponent<Bird>());
			} else if (transform.position.y < boundBottom - 1f) {
				gm.bm.DestroyBird(GetComponent<Bird>());
			}

			soundPlayTimer -= Time.deltaTime;
			if (soundPlayTimer < 0f) {
				soundPlayTimer = Random.Range(3f, 8f);
				sm.PlayBird();
			}
		}
		onScreenTimer -= Time.deltaTime;
	}

	public bool Hit() {
		if (!isHit) {
			anim.SetBool("Hit", true);
			isHit = true;
			sm.PlayBird ();
			gm.bm.killedBirds++;
			gm.bm.allKilledBirds++;

			gm.bm.score += points;

			//each hit adds 0.5 sec to the timer in the timed mode
			if (gameMode == Dictionaries.GameMode.TIME_FOR_BIRDS) {
				gm.bm.timer += 0.5f;
			}
			
			gm.gameHud.Refresh();
			Instantiate(hitBirdEfect, transform.position, Quaternion.identity);
			return true;
		}
		return false;
	}


	public void SetPause(bool p) {
		isPause = p;
		anim.enabled=!p; 
	}

	public void SetSpeed(float s) {
		speed = 1f + 0.6f * s;
	}																									

	public void ShootHear(Vector3 p) {
		if (fear) {
			RefreshRotation(transform.position - p);

			acceleration = 1f;
		}
	}

}
