/*
 * Fills one leaderboard row and blanks the columns that the given game mode does not use. It tints
 * the player's own row green and looks up the flag sprite for the language from the scene object
 * named Flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreRow : MonoBehaviour {

	public Text noLab;
	public Text scoreLab;
	public Text timeLab;
	public Text waveLab;
	public Text nickLab;

	public Image flagImg;

	void Start () {
	}
	
	void Update () {
	
	}
	
	public void SetScoreValues(int no, int score, int wave, float time, string nick, string language, bool myScore, Dictionaries.GameMode gameMode){
		if(gameMode == Dictionaries.GameMode.BIRDS_PER_WAVE){
			noLab.text = no.ToString ();
			scoreLab.text = score.ToString ();
			waveLab.text = wave.ToString ();
			timeLab.text = GetTimeString (time);
			nickLab.text = nick;
		}else if(gameMode == Dictionaries.GameMode.BBIRDS_100){
			noLab.text = no.ToString ();
			scoreLab.text = string.Empty;
			waveLab.text = string.Empty;
			timeLab.text = GetTimeString (time);
			nickLab.text = nick;
		}else if(gameMode == Dictionaries.GameMode.TIME_FOR_BIRDS){
			noLab.text = no.ToString ();
			scoreLab.text = score.ToString ();
			waveLab.text = string.Empty;
			timeLab.text = GetTimeString (time);
			nickLab.text = nick;
		}else if(gameMode == Dictionaries.GameMode.PASSING_TIME){
			noLab.text = no.ToString ();
			scoreLab.text = score.ToString ();
			waveLab.text = string.Empty;
			timeLab.text = string.Empty;
			nickLab.text = nick;
		}

		// Colour is set only for the player's own row. Other rows keep whatever colour they
		// already have.
		if (myScore) {
			noLab.color = nickLab.color =timeLab.color =waveLab.color = scoreLab.color = new Color(0,1,0);
		}

		flagImg.sprite = GameObject.Find ("Flags").GetComponent<Flags> ().GetFlagSprite (language);
	}

	string GetTimeString(float time){
		
		// The three parts are whole minutes, remaining whole seconds and hundredths. For example,
		// 90.5 gives 1, 30 and 50, shown as "1:30:50".
		int minutes = (int)(time/60);
		int seconds = (int)(time%60);
		int centiseconds = (int)((time*100)%100);
		return minutes + ":" + ((seconds<10)? "0"+seconds : seconds.ToString()) + ":" + ((centiseconds<10)? "0"+centiseconds : centiseconds.ToString());
	}
}
