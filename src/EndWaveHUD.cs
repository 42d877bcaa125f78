/*
 * Fills the end-of-wave panel with the wave's hits, shots and hit rate, read from the birds
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndWaveHUD : MonoBehaviour {
	public GM_Game gm;
	public Text hitsVal;
	public Text shotsVal;
	public Text effectivenessVal;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Refresh() {
		hitsVal.text = gm.bm.killedBirds.ToString();
		shotsVal.text = gm.bm.shotsManager.shots.ToString();
		if (gm.bm.shotsManager.shots == 0) {
			effectivenessVal.text = "0%";
		} else {
			// The rate is truncated, so 4 hits from 6 shots shows 66%; zero shots shows 0% without
			// dividing.
			effectivenessVal.text = ((int)(gm.bm.killedBirds / (gm.bm.shotsManager.shots * 1f) * 100f)) + "%";
		}
	}
}
