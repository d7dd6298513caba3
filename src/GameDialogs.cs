using UnityEngine;

public class GameDialogs : MonoBehaviour {
	public GameObject paused;
	public GameObject timesUp;
	public GameObject failed;
	public GameObject success;

	public void Dia_Paused (bool show) {
		paused.SetActive (show);
	}

	public void Dia_TimesUp () {
		timesUp.SetActive (true);
	}

	// These stop the scene, so that the countdown cannot end in "time's up" behind them.
	public void Dia_Failed () {
		failed.SetActive (true);
		Time.timeScale = 0;
	}

	// Clearing the newest open level opens the next; a level's number is its scene's name.
	public void Dia_Success () {
		success.SetActive (true);
		Time.timeScale = 0;
		int level = int.Parse (Application.loadedLevelName);
		if (level == PlayerPrefs.GetInt ("LevelOpen"))
			PlayerPrefs.SetInt ("LevelOpen", level + 1);
	}
}
