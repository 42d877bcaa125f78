/*
 * Turns each tap into a shot while play is unpaused and shooting is allowed. A tap spawns a flash
 * effect with a random rotation and mirroring. It hits everything tagged inside a small circle and
 * awards a bonus to gm.bm for two, three or more kills. It then alerts birds in a wider circle,
 * plays the sound and counts the shot. allShots feeds the accuracy figure on the game-over screen.
 */
using UnityEngine;

public class ShotsManager : MonoBehaviour {
	
	public GM_Game gm;
	public SoundsManager sm;

	public Transform pistolShotEfect;
	public Transform actorLayer;
	public Transform gameHud;
	public Transform bonusHit2;
	public Transform bonusHit3;
	public Transform bonusHitMulti;
	
	Dictionaries.Weapons weapon;
	bool isPaused;
	/// <summary>
	/// This defaults to false, so no tap registers until SetCanShot(true) is called.
	/// </summary>
	bool canShot;

	public int allShots;
	public int shots;

	void Start () {
	}

	void Update () {
		if(isPaused || !canShot)
			return;
		if (Input.GetMouseButtonDown (0)) {

			Vector2 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			Transform sh = Transform.Instantiate(pistolShotEfect, position ,Quaternion.identity);
			sh.parent = actorLayer;
			
			// The integer overload of Random.Range excludes its upper bound, so the values run
			// from 0 to 3, one per case.
			switch(Random.Range(0,4)){
			case 0:
				sh.Rotate(new Vector3(0, 0, 90));
				break;
			case 1:
				sh.Rotate(new Vector3(0, 0, 180));
				break;
			case 2:
				sh.Rotate(new Vector3(0, 0, 270));
				break;
			case 3:
				sh.Rotate(new Vector3(0, 0, 0));
				break;
			}

			switch(Random.Range(0,4)){
			case 0:
				sh.localScale = new Vector3(1, 1, 1);
				break;
			case 1:
				sh.localScale = new Vector3(-1, 1, 1);
				break;
			case 2:
				sh.localScale = new Vector3(1, -1, 1);
				break;
			case 3:
				sh.localScale = new Vector3(-1, -1, 1);
				break;
			}

			Collider2D[] cols = Physics2D.OverlapCircleAll(position,0.3f);
			int koCount = 0;
			foreach(Collider2D c in cols){
				if(c.gameObject.tag == "Bird"){
					// Only birds whose Hit returns true count toward koCount.
					if(c.gameObject.GetComponent<Bird>().Hit()){
						koCount++;
					}
				}else if(c.gameObject.tag == "Dog"){
					c.gameObject.SendMessage("Hit");
				}else if(c.gameObject.tag == "DamageActor"){
					c.gameObject.SendMessage("Hit",(Vector3)position);
				}
				
			}

			// Exactly two kills gives bonus2, three gives bonus3, and four or more gives bonusM. A
			// single kill gives no bonus.
			if(koCount == 2){
				Transform bon2 = Transform.Instantiate(bonusHit2, position +  new Vector2(0,0.5f), Quaternion.identity);
				bon2.parent = gameHud;
				gm.bm.bonus2++;
			}else if(koCount == 3){
				Transform bon3 = Transform.Instantiate(bonusHit3, position +  new Vector2(0,0.5f), Quaternion.identity);
				bon3.parent = gameHud;
				gm.bm.bonus3++;
			}else if(koCount > 3){
				Transform bonM = Transform.Instantiate(bonusHitMulti, position +  new Vector2(0,0.5f), Quaternion.identity);
				bonM.parent = gameHud;
				gm.bm.bonusM++;
			}
			
			// The 3.5 radius reaches birds far beyond the 0.3 hit circle, and it includes the
			// birds just hit.
			Collider2D[] cols2 = Physics2D.OverlapCircleAll(position, 3.5f);
			foreach(Collider2D c in cols2){
				
				if(c.gameObject.tag == "Bird"){
					c.gameObject.SendMessage("ShootHear",(Vector3)position);
				}
			}

			sm.PlayShot();
			allShots++;
			shots++;
		}	
	}
	
	public void SetPause(bool p){
		isPaused = p;
	}
	
	public void SetCanShot(bool c){
		canShot = c;
	}

}
