/*
 * Moves the dog through a timed sequence of animation states, with one timer measured from the
 * last state change. In the opening sequence it walks, sits, walks again, barks, and then starts
 * the bird run and shooting. Between waves it walks on and restarts the run. On game over it
 * laughs for three seconds before ending the game.
 */
using UnityEngine;

public class Dog: MonoBehaviour {
	public Animator anim;

	public GM_Game gm;
	public SoundsManager sm;

	private bool move= false;
	private bool atack= false;
	private bool bird1= false;
	private bool bird2= false;
	private bool hit= false;
	private bool haha= false;

	private bool isPaused= false;
	/// <summary>
	/// status selects the step; the bool fields mirror animator parameters and reach the animator
	/// only through RefreshAnimation.
	/// </summary>
	private AnimationStatus status = AnimationStatus.NONE;

	private float timer = 0f;

	void Start () {
		RefreshAnimation();
		gm.StartGame ();
	}

	private void RefreshAnimation() {
		anim.SetBool ("move", move);
		anim.SetBool ("atack", atack);
		anim.SetBool ("bird1", bird1);
		anim.SetBool ("bird2", bird2);
		anim.SetBool ("hit", hit);
		anim.SetBool ("haha", haha);
	}
	
	void Update () {
		if (isPaused) {
			return;
		}		
		timer += Time.deltaTime;
		//walking animation
		if (status == AnimationStatus.MOVE_1 ||
			status == AnimationStatus.MOVE_2 ||
				status == AnimationStatus.MOVE_BACK) {			
			// At 1.5 units per second, the two opening walks (3.5 s and 2 s) cover 8.25 units, and
			// a move back covers 3 units.
			transform.position += new Vector3(1.5f * Time.deltaTime, 0f, 0f);
		}
		//IDLE: sit down
		if (status == AnimationStatus.MOVE_1 && timer > 3.5f) {
			move = false;
			status = AnimationStatus.IDLE_1;
			RefreshAnimation();
		} 
		if (status == AnimationStatus.IDLE_1 && timer > 4.5f) {
			move = true;
			status = AnimationStatus.MOVE_2;
			RefreshAnimation();
		} 
		if (status == AnimationStatus.MOVE_2 && timer > 6.5f) {
			move = false;
			status = AnimationStatus.IDLE_2;
			RefreshAnimation();
		}
		if (status == AnimationStatus.IDLE_2 && timer > 8.5f) {
			atack = true;
			status = AnimationStatus.ATACK_W8;
			RefreshAnimation();
			sm.PlayDogBark();
		} 
		if (status == AnimationStatus.ATACK_W8 && timer > 10f) {
			atack = true;
			status = AnimationStatus.ATACK;
			gm.bm.SetRun(true);
			gm.bm.shotsManager.SetCanShot(true);
		}
		//triggering move back
		if (status == AnimationStatus.MOVE_BACK && timer > 2f) {
				atack = true;
				status = AnimationStatus.ATACK_BACK;
				RefreshAnimation();
				sm.PlayDogBark();
				gm.bm.SetRun(true);
		}
		//GAMEOVER
		if (status == AnimationStatus.HAHA && timer > 3f) {
			// Switching to NONE makes SetGameOver fire only once.
			status = AnimationStatus.NONE;
			gm.SetGameOver();			
		}
	
	}
	
	public void SetPause(bool p) {
		isPaused = p;
		anim.enabled=!p; 
	}
	
	public void SetStart() {
		move = true;
		status = AnimationStatus.MOVE_1; 
		timer = 0f;
		RefreshAnimation();
	}

	public void Move() {
		status = AnimationStatus.MOVE_BACK;
		move = true;
		atack = false;
		bird1 = false;
		bird2 = false;
		timer = 0f;
		RefreshAnimation();
	}
	public void EndWave() {
		atack = false;
		move = false;
		if (Random.Range(0f, 1f) > 0.5f) {
			bird1 = true;
			bird2 = false;
		} else {
			bird1 = false;
			bird2 = true;
		}
		RefreshAnimation();
	}
	public void GameOver() {
		status = AnimationStatus.HAHA;
		timer = 0f;
		haha = true;
		RefreshAnimation();
	}
	//invoked from ShotsManager
	public void Hit() {
		// Only the first shot during the laugh reacts. A shot during a move back cuts the walk
		// short and restarts the run at once.
		if (status == AnimationStatus.HAHA && !hit) {
			hit = true;
			RefreshAnimation();
			sm.PlayDogHit();
		} if (status == AnimationStatus.MOVE_BACK) {
			sm.PlayDogHit();
			atack = true;
			status = AnimationStatus.ATACK_BACK;
			RefreshAnimation();
			gm.bm.SetRun(true);
		}
	}
	
	private enum AnimationStatus {
		NONE = 0,
		MOVE_1, 
		MOVE_2, 
		
		IDLE_1, 
		IDLE_2, 
		
		ATACK,
		ATACK_W8,

		MOVE_BACK,
		ATACK_BACK,

		HAHA
	}


}
