/*
 * Shows a list of score rows taken either from a local JSON file or from a web service, and
 * records new scores both remotely and in that file. LoadScoreData clears the old rows and sets
 * the labels. For MY lists it calls LoadLocalScores, which reads, filters and sorts the file. For
 * other lists it asks the web service for global scores with SetScores as the callback. Both paths
 * end in UpdateList, which builds one row per score under content. Start sets filePath, so the
 * file-based methods depend on Start having run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;

public class ScoresManager : MonoBehaviour {
	public WebServices ws;
	public RectTransform content;
	public ScoreRow scoreRowTemplate;
	public Text loadingLab;
	public Text offlineLab;

	public Dictionaries.ScoreListType listType;
	public Dictionaries.DifficultMode difficult = Dictionaries.DifficultMode.NONE;
	public Dictionaries.GameMode gameMode = Dictionaries.GameMode.NONE;

	private string filePath = string.Empty;
	/// <summary>
	/// Rows built by UpdateList are kept here so the next load can destroy them.
	/// </summary>
	private List<ScoreRow> scoreItems = new List<ScoreRow>();
	
	void Start(){
		filePath = Application.persistentDataPath + "/Scores.json";
	}

	
	public void LoadScoreData(){
		if(loadingLab!=null){
			// The loading label shows only for remote lists, since the local path fills the list
			// within this call.
			loadingLab.gameObject.SetActive(listType != Dictionaries.ScoreListType.MY);
		}
		if(offlineLab!=null){
			offlineLab.gameObject.SetActive(false);
		}
		ClearScoreRows();
		string difficultStr = (difficult == Dictionaries.DifficultMode.NONE) ? string.Empty : difficult.ToString();
		string gameModeStr = (gameMode == Dictionaries.GameMode.NONE) ? string.Empty : gameMode.ToString();

		if(listType == Dictionaries.ScoreListType.MY){
			LoadLocalScores();
		}else{

			if(gameMode == Dictionaries.GameMode.BBIRDS_100){
				// Requests up to 100 entries; the last three arguments differ only for BBIRDS_100.
				ws.GetGlobalScores(SetScores,100, string.Empty, difficultStr, gameModeStr, string.Empty, string.Empty, string.Empty,(int)listType, 2, -1, 3);
			}else{
				ws.GetGlobalScores(SetScores,100, string.Empty, difficultStr, gameModeStr, string.Empty, string.Empty, string.Empty,(int)listType, 1, 2, 3);
			}

			
		}
	}

	/// <summary>
	/// Requests a single weekly entry for the mode and difficulty saved in GamePrefs and hands the
	/// result straight to the caller's handler. It uses ToString even for NONE.
	/// </summary>
	public void LoadBestScore(WebServices.GlobalScoresEventHandler ret){
		if(GamePrefs.GetGameMode() == Dictionaries.GameMode.BBIRDS_100){
			ws.GetGlobalScores(ret, 1, string.Empty, GamePrefs.GetDifficult().ToString(), GamePrefs.GetGameMode().ToString(), string.Empty, string.Empty, string.Empty, (int)Dictionaries.ScoreListType.WEEK, 2, -1, 3);
		}else{
			ws.GetGlobalScores(ret, 1, string.Empty, GamePrefs.GetDifficult().ToString(), GamePrefs.GetGameMode().ToString(), string.Empty, string.Empty, string.Empty, (int)Dictionaries.ScoreListType.WEEK, 1, 2, 3);
		}
	}

	private void LoadLocalScores(){
		string difficultStr = (difficult == Dictionaries.DifficultMode.NONE) ? string.Empty : difficult.ToString();
		string gameModeStr = (gameMode == Dictionaries.GameMode.NONE) ? string.Empty : gameMode.ToString();

		WebServices.WS_Content content = new WebServices.WS_Content();

		// A missing file is created holding an empty scores array, so later reads find valid JSON.
		if(!System.IO.File.Exists(filePath)){
			content.scores = new WebServices.WS_Score[0];
			System.IO.File.WriteAllText(filePath,JsonUtility.ToJson(content));
		}else{
			content = JsonUtility.FromJson<WebServices.WS_Content>(System.IO.File.ReadAllText(filePath));
		}
		List<WebServices.WS_Score> p_scores = new List<WebServices.WS_Score>();

		foreach(WebServices.WS_Score score in content.scores){
			// Only exact string matches are kept, so a NONE filter keeps only entries whose stored
			// field is an empty string.
			if(score.gameMode == gameModeStr && score.difficult == difficultStr){
				p_scores.Add(score);
			}
		}

		// Orders by value1 descending, then value2 ascending, then value3 descending. For example,
		// (100, 25, 4) sorts before (100, 30, 5) because the value1 ties and 25 is less than 30.
		p_scores.Sort((WebServices.WS_Score p1, WebServices.WS_Score p2) => {
			int v1 = p2.value1.CompareTo(p1.value1);
			if(v1 == 0){
				int v2 = p1.value2.CompareTo(p2.value2);
				if(v2 == 0){
					return p2.value3.CompareTo(p1.value3);
				}else{
					return v2;
				}
			}else{
				return v1;
			}
		});

		content.scores = p_scores.ToArray();

		UpdateList(content);
	}

	private void ClearScoreRows(){
		foreach(ScoreRow sr in scoreItems){
			Destroy(sr.gameObject);
		}
		scoreItems = new List<ScoreRow>();
	}

	private void SetScores(WebServices.ResultStatuses status, WebServices.WS_Content scores){
		// The callback can arrive after other loads, so rows are cleared again before the new ones
		// are built.
		ClearScoreRows();
		if(loadingLab!=null){
			loadingLab.gameObject.SetActive(false);
		}
		// The offline label appears only on an ERROR status and is hidden for every other status.
		if(offlineLab != null && status == WebServices.ResultStatuses.ERROR){
			offlineLab.gameObject.SetActive(true);
		}else if(offlineLab!=null){
			offlineLab.gameObject.SetActive(false);
		}

		UpdateList(scores);
	}

	private void UpdateList(WebServices.WS_Content c){
		// Resets the content's position so each rebuilt list starts from the same place.
		content.localPosition = new Vector3();
		// Each row takes 50 units of height, so 3 scores give a content height of 150.
		content.sizeDelta = new Vector2(0.0f,c.scores.Length*50.0f);
		for(int i=0;i<c.scores.Length;i++){
			WebServices.WS_Score score = c.scores[i];
			ScoreRow scoreRow = Instantiate (scoreRowTemplate, new Vector3(), Quaternion.identity);
			scoreRow.transform.parent = content;
			// Row i is centred in its 50-unit slot, so i = 2 sits at y = -125.
			scoreRow.transform.localPosition = new Vector3(0.0f,-1*50*i - 25,0.0f);
			// Zeroes the right-hand offset and keeps the top offset.
			scoreRow.GetComponent<RectTransform>().offsetMax = new Vector2(0.0f,scoreRow.GetComponent<RectTransform>().offsetMax.y);
			scoreRow.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			scoreItems.Add(scoreRow);
			// Rank is i + 1, so ranks follow the array order. value1 and value3 are truncated to
			// int.
			scoreRow.SetScoreValues(i+1,(int)score.value1,(int)score.value3,(float)score.value2, score.userNick, score.language,score.myScore,gameMode);
		}
	}

	public void AddScore(double score, double time, double wave, Dictionaries.GameMode gameMode, Dictionaries.DifficultMode difficult){
		// The score is sent remotely and also appended locally. The local copy is kept whatever
		// the remote call does.
		ws.AddScore(score,time,wave, difficult.ToString(), gameMode.ToString(), string.Empty, string.Empty, string.Empty);
		
		WebServices.WS_Content content = new WebServices.WS_Content();
		
		// A missing file starts an empty list here; the file is created by the write at the end.
		if(!System.IO.File.Exists(filePath)){
			content.scores = new WebServices.WS_Score[0];
		}else{
			content = JsonUtility.FromJson<WebServices.WS_Content>(System.IO.File.ReadAllText(filePath));
		}
		List<WebServices.WS_Score> p_scores = new List<WebServices.WS_Score>();
		
		foreach(WebServices.WS_Score s in content.scores){
			p_scores.Add(s);
		}

		// Entries are appended without filtering, sorting or duplicate checks; ordering happens
		// only when LoadLocalScores reads them.
		p_scores.Add(new WebServices.WS_Score{
			createdDate = DateTime.Now.Ticks,
			language = Application.systemLanguage.ToString(),
			value1 = score,
			value2 = time,
			value3 = wave,
			gameMode = gameMode.ToString(),
			difficult = difficult.ToString(),
			userNick = GamePrefs.GetNickName()
		});

		content.scores = p_scores.ToArray();
		
		System.IO.File.WriteAllText(filePath,JsonUtility.ToJson(content));
	}//end add score
}
