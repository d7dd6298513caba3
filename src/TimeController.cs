using UnityEngine;
using System.Collections;

public class TimeController : MonoBehaviour {
	public GameObject excavator1;
	public GameObject dumper;
	public TextMesh timeTM;
	public float timeToCompleteLevel;
	
	/// <summary>
	/// Indexed by Application.loadedLevel, so there is one entry per build index; a scene at index
	/// 22 or above throws.
	/// </summary>
	private int[] timeToCompleteLevels = {
		200,//this is for tutorial level

		200,200,300,
		350,350,350,350,350,350,350,350,350,350,
		350,350,350,350,350,350,350,350
	};

	public static bool isTimeOver;//public static --> These can be accessed without creating Object of the class
	public static bool isGamePaused;
	public GameObject buttonPaused;
	public Camera cam;
	RaycastHit hit;
	Ray ray;

	// Use this for initialization
	void Start () {
		timeToCompleteLevel = timeToCompleteLevels[Application.loadedLevel];//This will get the max time we can give for the current level
		checkIt = false;
		// These statics survive scene loads, so each level resets them here.
		isTimeOver = false;
		isGamePaused = false;
		Time.timeScale = 1;

	}
		bool checkIt;
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(Application.platform==RuntimePlatform.Android)
			{
				Application.LoadLevel(0);
			}	
		}
		

		ray = cam.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0) && (Physics.Raycast(ray,out hit)))
						if (hit.collider.gameObject == buttonPaused) {
								GetComponent<GameDialogs> ().Dia_Paused (true);//Bring Pause dialogBox
								isGamePaused = true;
				HeyzapAds.start(AdNetworkID_Android.HEYZAP_PUBLISHER_ID, 0);
				HZInterstitialAd.fetch("default");
				HZInterstitialAd.show("default");
								Time.timeScale = 0;//stop the game
						}

		// The value only decrements while non-negative, so it dips just below 0 once and then
		// stays there.
		if (timeToCompleteLevel >= 0 &&!isGamePaused) {//This will decrement the proper time
			timeToCompleteLevel -= Time.deltaTime;
		}
		// isTimeOver lets Dia_TimesUp fire only once, and timeScale 0 then freezes the scene.
		if (timeToCompleteLevel < 0 && !isTimeOver) {//Condition for Time's up
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
			isTimeOver = true;
			Time.timeScale = 0;
		}
		// The cast truncates toward zero, so 12.9 shows 12 and -0.5 shows 0.
		timeTM.text = ((int)timeToCompleteLevel).ToString();//Show the remaining time
	}
	IEnumerator Delay( float t)
	{
		yield return new WaitForSeconds(t);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
	}
	
}
