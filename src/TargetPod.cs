using UnityEngine;

public class TargetPod : MonoBehaviour {

	public GameObject arrowTarget;
	public GameObject arrowTarget2;

	public  static bool arrow;
	// Use this for initialization
	void Start () {
				// arrow is static and survives scene loads, so each scene starts pointing at
				// arrowTarget.
				arrow = false;
	
	}
	
	// Update is called once per frame
	void Update () {

		if (!arrow) {
				transform.LookAt(arrowTarget.transform);
					
			Debug.Log("hello");
				} else if(arrow){
			transform.LookAt(arrowTarget2.transform);
			Debug.Log("world");

						}

	}
}
