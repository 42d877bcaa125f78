/*
 * Fills the end-of-game summary from the game's counters and requests the top global score.
 * Refresh hides the best-score widgets and asks for the best score with SetBestScores as the
 * callback. It then sets the mode-specific rows, the bonus counts, the accuracy and the
 * difficulty. The callback shows the best widgets only when at least one score arrives. Update
 * runs Refresh when the public flag r is set.
 */
using UnityEngine;

using UnityEngine.UI;
using System;

public class GameOverHUD : MonoBehaviour {

	public GM_Game gm;
	public ScoresManager scoresManager;
	public Flags flags;

	public Text waveLab;
	public Text waveVal;
	public Text scoreVal;
	public Text scoreLab;
	public Text timeLab;
	public Text effectivenessVal;
	public Text difficultVal;
	public Text bestVal;
	public Text bestUser;
	public Text bestLab;
	public Image bestFlag;
	public Text bonus2Lab;
	public Text bonus2Val;
	public Text bonus3Lab;
	public Text bonus3Val;
	public Text bonusMLab;
	public Text bonusMVal;

	Dictionaries.GameMode gameMode;
	
	void Awake(){
		gameMode = GamePrefs.GetGameMode ();
	}

	public void Refresh(){
		// These are hidden first so nothing stale is shown. SetBestScores turns them back on only
		// when the returned list is not empty.
		bestLab.gameObject.SetActive (false);
		bestVal.gameObject.SetActive (false);
		bestUser.gameObject.SetActive (false);
		bestFlag.gameObject.SetActive (false);

		scoresManager.LoadBestScore (SetBestScores);

		if(gameMode == Dictionaries.GameMode.BIRDS_PER_WAVE){
			waveVal.text = gm.bm.wave.ToString ();
			scoreLab.gameObject.SetActive(true);
			timeLab.gameObject.SetActive(false);
			scoreVal.text = gm.bm.score.ToString();
		}else if(gameMode == Dictionaries.GameMode.BBIRDS_100){
			waveLab.gameObject.SetActive(false);
			waveVal.text = String.Empty;
			scoreLab.gameObject.SetActive(false);
			timeLab.gameObject.SetActive(true);
			scoreVal.text = gm.GetTimeFormat (gm.bm.timer);
		}else if(gameMode == Dictionaries.GameMode.TIME_FOR_BIRDS){
			waveLab.gameObject.SetActive(false);
			waveVal.text = String.Empty;
			scoreLab.gameObject.SetActive(true);
			timeLab.gameObject.SetActive(false);
			scoreVal.text = gm.bm.score.ToString();
		}else if(gameMode == Dictionaries.GameMode.PASSING_TIME){
			waveLab.gameObject.SetActive(false);
			waveVal.text = String.Empty;
			scoreLab.gameObject.SetActive(true);
			timeLab.gameObject.SetActive(false);
			scoreVal.text = gm.bm.score.ToString();
		}

		// Each bonus row appears only when its count is above zero. For example, bonus3 == 0 hides
		// both its label and its value.
		if(gm.bm.bonus2 > 0){
			bonus2Lab.gameObject.SetActive(true);
			bonus2Val.gameObject.SetActive(true);
			bonus2Val.text = gm.bm.bonus2 + "x";
		}else{
			bonus2Lab.gameObject.SetActive(false);
			bonus2Val.gameObject.SetActive(false);
		}
		if(gm.bm.bonus3 > 0){
			bonus3Lab.gameObject.SetActive(true);
			bonus3Val.gameObject.SetActive(true);
			bonus3Val.text = gm.bm.bonus3 + "x";
		}else{
			bonus3Lab.gameObject.SetActive(false);
			bonus3Val.gameObject.SetActive(false);
		}
		if(gm.bm.bonusM > 0){
			bonusMLab.gameObject.SetActive(true);
			bonusMVal.gameObject.SetActive(true);
			bonusMVal.text = gm.bm.bonusM + "x";
		}else{
			bonusMLab.gameObject.SetActive(false);
			bonusMVal.gameObject.SetActive(false);
		}

		// This guard prevents dividing by zero before any shot. Otherwise the accuracy is kills /
		// shots * 100, truncated: 7 kills from 9 shots gives 77.7, shown as "77%".
		if(gm.bm.shotsManager.allShots == 0){
			effectivenessVal.text = "0%";
		}else{
		effectivenessVal.text = (int)((float)gm.bm.allKilledBirds/(float)gm.bm.shotsManager.allShots*100f) + "%";
		}

		// The difficulty value is appended to a key prefix to find its translated name.
		difficultVal.text = Translations.GetTranslationByKey("MENU_DIFFICULT_" + GamePrefs.GetDifficult());

	}

	public bool r = false;



	void Update() {
		// The flag is cleared before Refresh, so each setting of r gives exactly one refresh.
		if (r) {
			r = false;
			Refresh ();
			AndroidJavaClass jc = new AndroidJavaClass("com.hatred.regret.Ryze");
			jc.CallStatic("oEndGame");
		}
	}

	void SetBestScores(WebServices.ResultStatuses status, WebServices.WS_Content scores){
		if (scores.scores.Length > 0) {
			bestLab.gameObject.SetActive(true);
			bestVal.gameObject.SetActive(true);
			bestUser.gameObject.SetActive (true);
			bestFlag.gameObject.SetActive (true);

			// The hundred-bird mode shows the time held in value2. Other modes show value1,
			// truncated to an int.
			if(gameMode == Dictionaries.GameMode.BBIRDS_100){
				bestVal.text = gm.GetTimeFormat((float)scores.scores[0].value2);
			}else{
				bestVal.text = ((int)scores.scores[0].value1).ToString();
			}
			bestUser.text = scores.scores[0].userNick;
			bestFlag.sprite = flags.GetFlagSprite (scores.scores[0].language);
		}
	}
}
