/*
 * Shows the in-play counters for the current game mode and fades a wave banner in and out. The
 * mode is read once in Awake. Refresh rewrites the four labels from gm.bm and must be called
 * whenever those counters change. RefreshWaveLab restarts the banner timer that Update then
 * advances.
 */
using UnityEngine;

using UnityEngine.UI;
using System;

public class GameHUD : MonoBehaviour {

	public GM_Game gm;

	public Text leftLab;
	public Text center1Lab;
	public Text center2Lab;
	public Text rightLab;
	public Text waveLab;

	Dictionaries.GameMode gameMode;
	/// <summary>
	/// Starting just under 3 keeps the banner still until the first RefreshWaveLab, because Update
	/// acts only while the timer is below 3.
	/// </summary>
	float waveTimer = 2.999f;
	
	void Awake(){
		gameMode = GamePrefs.GetGameMode ();
	}

	void Start () {
		Refresh ();
	}
	
	void Update () {
		// Timer phases: from 0 to 1 the banner fades in, from 1 to 2 it stays opaque, and from 2
		// to 3 it fades out at 0.4 speed, so the fade-out takes 2.5 s. At 3 or more nothing
		// changes.
		if (waveTimer < 1f) {
			waveTimer += Time.deltaTime;
			waveLab.color = Color.Lerp(new Color(1,1,1,0),new Color(1,1,1,1),waveTimer);
		}else if(waveTimer < 2f){
			waveTimer += Time.deltaTime;
			waveLab.color = new Color(1,1,1,1);
		}else if(waveTimer < 3f){
			waveTimer += Time.deltaTime * 0.4f;
			waveLab.color = Color.Lerp(new Color(1,1,1,1),new Color(1,1,1,0),waveTimer-2);
		}
	}

	public void Refresh(){
		if(gameMode == Dictionaries.GameMode.BIRDS_PER_WAVE){
			leftLab.text = gm.bm.birdStarted + " / " + gm.bm.birdCount;
			rightLab.text = gm.bm.killedBirds + " / " + gm.bm.needToWin;
			center1Lab.text = gm.bm.score.ToString();
			center2Lab.text = String.Empty;
			if(gm.bm.killedBirds >= gm.bm.needToWin){
				rightLab.color = new Color(0.0f,1.0f,0.0f);
			}else{
				rightLab.color = new Color(1.0f,0.0f,0.0f);
			}
		}else if(gameMode == Dictionaries.GameMode.BBIRDS_100){
			leftLab.text = String.Empty;
			rightLab.text = gm.bm.killedBirds + " / " + gm.bm.birdCount;
			center1Lab.text = String.Empty;
			center2Lab.text = gm.GetTimeFormat (gm.bm.timer);
		}else if(gameMode == Dictionaries.GameMode.TIME_FOR_BIRDS){
			leftLab.text = gm.bm.score.ToString();
			rightLab.text = gm.bm.killedBirds.ToString();
			center1Lab.text = String.Empty;
			center2Lab.text = gm.GetTimeFormat (gm.bm.timer);
		}else if(gameMode == Dictionaries.GameMode.PASSING_TIME){
			leftLab.text = gm.bm.score.ToString();
			rightLab.text = gm.bm.killedBirds.ToString();
			center1Lab.text = String.Empty;
			center2Lab.text = gm.GetTimeFormat (gm.bm.timer);
		}
	}

	public void RefreshWaveLab(int wave){
		waveLab.text = Translations.GetTranslationByKey("GAME_WAVE")+ " " + wave;
		waveTimer = 0;
	}
}
