/*
 * Runs a round of the game. Each frame it counts the birds still flying and spawns new ones up to
 * the on-screen limit until the round's bird count is used up. It then decides a win, a loss or
 * the end of a wave, depending on the game mode read in Awake. Reset and NextWave set the round's
 * parameters, and SetRun starts and stops spawning; the Dog flips that switch during its animation
 * timeline. Birds remove themselves through DestroyBird, which keeps the tracked list in step with
 * what is alive, and SetPause passes a pause flag to the shots manager, the dog and every tracked
 * bird.
 */
using UnityEngine;
using System.Collections.Generic;

public class BirdsManager: MonoBehaviour {
	public GM_Game gm;
	public ShotsManager shotsManager;
	public Dog dog;
	public Camera camera;
	public Transform actorLayer;

	public Bird bird0;
	public Bird bird1;
	public Bird bird2;
	public Bird bird3;
	public Bird bird4;
	public Duck duck0;

	public int speed= 1;
	public int birdCount = 10;
	public int birdOnScreen = 2;
	public int needToWin = 4;
	public int wave;
	public int birdStarted = 0;
	public int killedBirds;
	public int allKilledBirds;

	public int allBirds;
	private bool isRun = false;
	private bool isPause = false;

	private Dictionaries.GameMode gameMode;
	private Dictionaries.DifficultMode difficult = Dictionaries.DifficultMode.NORMAL;
	
	public int score = 0;
	public int bonus2;
	public int bonus3;
	public int bonusM;
	public float timer;
	public float timer2;
	private float cameraTimer = 0f; //pan

	/// <summary>
	/// Spawned birds stay here until DestroyBird removes them, so hit birds that are still falling
	/// are included in the counting loop in Update.
	/// </summary>
	private List<Bird> birds= new List<Bird>();

	void Awake() {
		gameMode = GamePrefs.GetGameMode ();
		difficult = GamePrefs.GetDifficult ();
	}
	
	// Use this for initialization
	void Start () {
		dog.SetStart();
	}
	
	// Update is called once per frame
	void Update () {
		if (isPause || gm.isGameEnd) {
			return;
		}
		
		if (isRun) {
			// Timed modes count timer down toward zero, while the other modes count it up as
			// elapsed time; timer2 always counts up.
			if (gameMode == Dictionaries.GameMode.TIME_FOR_BIRDS ||
			         gameMode == Dictionaries.GameMode.PASSING_TIME) {
				timer -= Time.deltaTime;
			} else {
				timer += Time.deltaTime; 
			}
			timer2 += Time.deltaTime; 
			
			int notHitBirds= 0; //count not-hit-yet birds
			foreach (Bird e in birds) {
				if (!e.isHit) {
					notHitBirds++;
				}
			}
			
			if (birdStarted < birdCount) {
				// Only the gap to birdOnScreen is filled, so with a limit of 2, one bird flying
				// and one falling after a hit, one new bird is created this frame.
				for (int i = 0; i < (birdOnScreen - notHitBirds) && birdStarted < birdCount; ++i) {
					Transform e= null;
					// Outside waves mode tWave is 99, which unlocks every bird type from the
					// start.
					int tWave= (gameMode == Dictionaries.GameMode.WAVES)?wave:99;
					float f= 0f;


					// A roll that lands on a locked type, or at 0.72 or above, creates nothing and
					// the loop rolls again. In waves 1 and 2 only a roll below 0.2 succeeds, so
					// every bird is bird0; in wave 3, rolls in [0.2, 0.38) add bird1.
					do {
						f= Random.Range(0f, 1f);
						if (f < 0.2f) {
							e= Instantiate(bird0.transform, new Vector3(), Quaternion.identity);
						} else if ((f < 0.38f &&
							tWave > 2)) {
							e= Instantiate(bird1.transform, new Vector3(), Quaternion.identity);
						} else if ((f < 0.54f && 
							tWave > 4)) {
							e= Instantiate(bird2.transform, new Vector3(), Quaternion.identity);  
						} else if ((f < 0.68f && 
						            tWave > 6)) {
							e= Instantiate(bird3.transform, new Vector3(), Quaternion.identity);
						} else if ((f < 0.72f && 
						            tWave > 10)) {
							e= Instantiate(bird4.transform, new Vector3(), Quaternion.identity);
						} 
					} while (e==null);

					e.parent = actorLayer; 
					birds.Add(e.GetComponent<Bird>());
					// The difficulty's integer value adds 2.5 per step to the manager's speed, and
					// Bird.SetSpeed turns the result s into 1 + 0.6 * s.
					e.GetComponent<Bird>().SetSpeed(speed + ((int)difficult * 2.5f)); 
					if (gameMode == Dictionaries.GameMode.BBIRDS_100 ||
					         gameMode == Dictionaries.GameMode.TIME_FOR_BIRDS ||
					         gameMode == Dictionaries.GameMode.PASSING_TIME) {
						e.GetComponent<Bird>().onScreenTimer = float.MaxValue; //bird never leaves the screen
					}
					birdStarted++; 
					allBirds++;
					gm.gameHud.Refresh();

				}
			} else if (notHitBirds <= 0) {
				if (gameMode == Dictionaries.GameMode.WAVES) {
					// With wave 1 settings, 4 kills out of 10 birds win the wave, and 3 kills end
					// the game.
					if (killedBirds >= needToWin) {
						Vector3 p= dog.transform.position; 
						p.x = Random.Range(camera.transform.position.x-6f, camera.transform.position.x+5f);
						gm.EndWave();
						dog.transform.position = p;
						dog.EndWave();
						gm.sm.PlayDogBark();
					} else {
						dog.GameOver();
						gm.sm.PlayDogLaughter();
					}
				} else if (gameMode == Dictionaries.GameMode.BBIRDS_100) {
					dog.GameOver();
					gm.sm.PlayDogLaughter();
				}
				// Clearing isRun stops spawning, timers and these end checks until SetRun(true) is
				// called again.
				isRun = false;
			}

			if (gameMode == Dictionaries.GameMode.BBIRDS_100 ||
			         gameMode == Dictionaries.GameMode.TIME_FOR_BIRDS ||
			         gameMode == Dictionaries.GameMode.PASSING_TIME) {
				gm.gameHud.Refresh();
			}
			
			if (gameMode == Dictionaries.GameMode.TIME_FOR_BIRDS ||
			     gameMode == Dictionaries.GameMode.PASSING_TIME) {
				// In time-for-birds mode each hit adds 0.5 s in Bird.Hit, so quick hits extend the
				// round.
				if (timer <= 0f) {
					dog.GameOver();
					gm.sm.PlayDogLaughter();
					shotsManager.enabled = false;
					isRun = false;
				}
			} 
		} //isRun

		// Two seconds at 2 units per second move the camera 4 units right; birds and clouds see
		// the changed camera x and recompute their bounds.
		if (cameraTimer > 0f) {               //pan the camera to the next wave
			cameraTimer -= Time.deltaTime;
			camera.transform.position += new Vector3(2f * Time.deltaTime, 0f, 0f);
		}
	}

	public void NextWave() {
		killedBirds = 0;
		birdStarted = 0;
		shotsManager.shots = 0;
		
		wave++;
		speed = wave;

		// Wave 1 gives 10 birds, 2 on screen at once and needToWin (int)(10 * 0.44) = 4; wave 5
		// gives 18 birds, 4 on screen and (int)(18 * 0.6) = 10.
		birdCount = 8 + 2*wave;
		birdOnScreen = (wave/2+2);
		
		float tempTarget = 0.4f + wave*0.04f;
		// The share reaches the 0.9 cap from wave 13 on, where 0.4 + 13 * 0.04 = 0.92.
		if (tempTarget > 0.9) {
			tempTarget = 0.9f;
		}
		needToWin = (int)(birdCount * tempTarget);
		
		gm.gameHud.Refresh();
		
		// The first wave starts without a camera pan or a dog walk; later waves pan and send the
		// dog into its move-back step.
		if (wave > 1) { 
			cameraTimer = 2f;
			dog.Move();
			gm.gameHud.RefreshWaveLab(wave);
		} 
	} 

	/// <summary>
	/// Clears every counter and then sets mode-specific limits; in waves mode NextWave turns wave 0
	/// into wave 1 with its derived settings.
	/// </summary>
	public void Reset() {
		isRun = false;
		wave = 0; 
		allKilledBirds = 0;
		allBirds = 0;
		killedBirds = 0;
		birdStarted = 0; 
		timer = 0f; 
		score = 0; 
		
		shotsManager.allShots = 0;
		shotsManager.shots = 0;

		bonus2 = 0; 
		bonus3 = 0;
		bonusM = 0;
		
		if (gameMode == Dictionaries.GameMode.WAVES) {
			NextWave(); 
			gm.gameHud.RefreshWaveLab(1); 
		} else if (gameMode == Dictionaries.GameMode.BBIRDS_100) {
			speed = 3;
			birdCount = 100;
			birdOnScreen = 10;
			needToWin = 100;
			gm.gameHud.Refresh();
		} else if (gameMode == Dictionaries.GameMode.TIME_FOR_BIRDS) {
			speed = 3;
			timer = 30f; //start with 30 seconds
			birdCount = int.MaxValue; //generates endless birds
			birdOnScreen = 7;
			needToWin = 10000;
			gm.gameHud.Refresh();
		} else if (gameMode == Dictionaries.GameMode.PASSING_TIME) {
			speed = 3;
			timer = 120f; //timer counts down in Update
			birdCount = 1000;
			birdOnScreen = 7;
			needToWin = 10000;
			gm.gameHud.Refresh();
		}
	}

	public void SetRun(bool r) {
		isRun = r;
	}
	public void DestroyBird(Bird b) {
		// Removing the bird before destroying it keeps the counting and pause loops from reaching
		// a destroyed bird.
		birds.Remove(b);
		Destroy(b.gameObject);

	}
	public void SetPause(bool p) {
		isPause = p;
		shotsManager.SetPause(p);
		dog.SetPause(p);
		foreach (Bird f in birds) {
			f.SetPause(p);
		}
	}
}
