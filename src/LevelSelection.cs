/*
 * Runs the level-select screen. Awake normalises the saved unlock count (PlayerPrefs key
 * LevelOpen). Update unlocks the first levelOpen buttons and, on a left click on a raycast hit,
 * loads the scene named after the clicked object, or goes back two scenes for backBtn. On Android,
 * Escape loads scene 0.
 */
using UnityEngine;


public class LevelSelection : MonoBehaviour {
	public bool check;
	public GameObject backBtn;
	public GameObject loading;
	RaycastHit hit;

	public GameObject[]levels;
	[Range(0,20)]
	public int levelOpen;
	public AudioClip bsound;
	
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;

	
	void Awake (){
		
		Debug.Log (PlayerPrefs.GetInt("LevelOpen"));
		// A stored 0 (nothing saved) becomes 1, so the first level is open; a stored 16 becomes
		// 15.
		if (PlayerPrefs.GetInt("LevelOpen") == 0)
						PlayerPrefs.SetInt("LevelOpen",1);
		if (PlayerPrefs.GetInt("LevelOpen") == 16)
						PlayerPrefs.SetInt("LevelOpen",15);
		

		levelOpen = PlayerPrefs.GetInt("LevelOpen");

	}

	void Start () {
		if(Application.platform==RuntimePlatform.Android)
		{
		exitClass=new AndroidJavaClass("com.unity.exitdialog.MainActivity");
		exitClassObject=exitClass.CallStatic<AndroidJavaObject>("instance");
		exitClassObject.Call("CreateExitDialog");
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(Application.platform==RuntimePlatform.Android)
			{
				Application.LoadLevel(0);
			}	
		}


		// Runs every frame; levels must hold at least levelOpen entries.
		for(int i=0;i<levelOpen;i++)
		{
			levels[i].GetComponent<BoxCollider>().enabled = true;
			levels[i].GetComponent<SpriteRenderer>().enabled = false;
			
		}

		check = Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit);

		if (check) {
						
						if (Input.GetMouseButtonDown (0)) {
								audio.PlayOneShot (bsound);
								
								if (hit.collider != null && hit.collider.gameObject != backBtn) {
										
										loading.SetActive (true);
										// The scene name comes from the hit object's name.
										Application.LoadLevel (hit.collider.name);
								} else
										Application.LoadLevel (Application.loadedLevel - 2);
						}
				}
	}
}
