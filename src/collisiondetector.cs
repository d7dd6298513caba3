/*
 * Handles the bus reaching parking triggers and crashing into things. OnTriggerEnter snaps the bus
 * onto a reference transform and makes its rigidbody kinematic. Then, by trigger tag, it runs a
 * prisoner pickup sequence, runs a drop-off sequence that hands driving back, or enables
 * level_2_final on the main camera. Leaving the parking2 trigger swaps the visible parking marker
 * and flips TargetPod.arrow. Touching anything not tagged ground or parkref opens the fail dialog,
 * at most once until contact ends.
 */
using UnityEngine;
using System.Collections;

public  class collisiondetector : MonoBehaviour {
	
	public GameObject prisoner1;
	public GameObject prisoner2;
	public GameObject prisoner3;
	public GameObject prisoner4;
	public GameObject police;
	public GameObject bus;
	public GameObject controls;
	RaycastHit hit;
	public GameObject parking;
	public GameObject parkingRef;
	public GameObject parking_final;
	public GameObject parkingRef_final;

	public bool parked;
	Camera cam;
	public GameObject []playerLife;
	int levels;
	public Transform pi;
	public Transform water;
	public Transform waterfall;
	int life=150;
	public int lifeCount;
	public static bool c2=false;
	bool isCollided;

	public AudioClip failSound;
	public Texture r;
	GameObject xx;
	int valuefarm;

	void Start () {
		cam = GameObject.FindWithTag("MainCamera").camera;
		b=false;
		parked = false;
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter(Collider col)
	{

		if (col.collider.tag =="parking1") {
			
			rigidbody.isKinematic=true;
			// Only x and z come from parkingRef, so the bus keeps its current height; rotation is
			// copied whole.
			transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
			parked = true;
			// parked was just set, so this always runs; the 13 arrives in DeliverPrisoners as t.
			if(parked)
				StartCoroutine("DeliverPrisoners",13);
		}
		if (col.collider.tag =="parking2") {
			
			// Unlike parking1, y is copied too. The countdown is switched off while passengers are
			// dropped, and DropOffPrisoners switches it back on after 12 s.
			transform.rigidbody.isKinematic=true;
			transform.position = new Vector3(parkingRef.transform.position.x,parkingRef.transform.position.y,parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
			parked = true;
			if(parked)
			{
				GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled=false;
				controls.SetActive(false);
				bus.GetComponent<CarController>().enabled=false;
				bus.GetComponent<Rotation>().enabled=false;
				// SendMessageUpwards calls a method named SetTar on the main camera's components
				// and its parents; the coroutines send ChangeTarget2 and ChangeTarget3 the same
				// way.
				GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
				StartCoroutine("DropOffPrisoners",12);
			}

		}
		if (col.collider.tag =="parking3") {
			
			transform.rigidbody.isKinematic=true;
			// Uses parkingRef_final instead of parkingRef, and leaves controls and timer running
			// while handing over to level_2_final.
			transform.position = new Vector3(parkingRef_final.transform.position.x,transform.position.y,parkingRef_final.transform.position.z);
			transform.rotation = parkingRef_final.transform.rotation;
			parked = true;
			if(parked)
			{
				GameObject.FindWithTag("MainCamera").GetComponent<level_2_final>().enabled = true;
				
			}
		}
		
		// Same snapping as parking1 but, like parking3, ends by enabling level_2_final instead of
		// starting a sequence.
		if (col.collider.tag == "level_3_parking") {
			transform.rigidbody.isKinematic = true;
			transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
			parked = true;
			if(parked)
			{
				GameObject.FindWithTag("MainCamera").GetComponent<level_2_final>().enabled = true;
				
			}

				
		}
		
	}
	void OnTriggerExit(Collider col)
	{
		// Driving out of the drop-off spot hides parking, shows parking_final, and setting
		// TargetPod.arrow makes every TargetPod aim at arrowTarget2.
		if (col.collider.tag =="parking2") {
			parking.SetActive(false);
			parking_final.SetActive(true);
			TargetPod.arrow = true;
		}

	}
	IEnumerator farm()
	{
		yield return new WaitForSeconds(0.2f);
	           
	}
	
	void OnCollisionEnter(Collision col)
	{
		
		// isCollided keeps the fail dialog and sounds from repeating while contact lasts.
		if (col.collider.tag!="ground" && col.collider.tag !="parkref" && !isCollided) {
						transform.audio.Play();
			cam.GetComponent<GameDialogs>().Dia_Failed();
			rigidbody.isKinematic = true;
			audio.PlayOneShot(failSound);
			isCollided = true;
						
				}
		if (col.collider.name == "cone")
		{
			Debug.Log("Bus Takra with Cone");
		}
	}	
	void OnCollisionExit(Collision col)
	{
		// Any non-ground exit clears the flag, so a later hit can fail the level again.
		if (col.collider.tag!="ground"){
			isCollided = false;
		}
	}
	bool b;

	
	/// <summary>
	/// Pickup sequence: turns off controls and driving scripts, tells the camera ChangeTarget2,
	/// then shows the riders. With t = 13 the riders vanish at 13, 14, 15 and 15.4 s, and police at
	/// 15.8 s, when the success dialog opens.
	/// </summary>
	IEnumerator DeliverPrisoners(float t)
	{
		controls.SetActive(false);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget2");
		bus.GetComponent<CarController>().enabled = false;
				bus.GetComponent<Rotation>().enabled=false;
		prisoner1.SetActive(true);
		prisoner2.SetActive(true);
		prisoner3.SetActive(true);
		prisoner4.SetActive(true);
		police.SetActive(true);
		controls.SetActive(false);
		yield return new WaitForSeconds(t);

		 prisoner1.SetActive(false);
		yield return new WaitForSeconds(1);
		
		 prisoner2.SetActive(false);
		yield return new WaitForSeconds(1);
		
		prisoner3.SetActive(false);
		yield return new WaitForSeconds(0.4f);
		
		prisoner4.SetActive(false);
		yield return new WaitForSeconds(0.4f);
		
		police.SetActive(false);
		cam.GetComponent<GameDialogs>().Dia_Success();
		
	}
	/// <summary>
	/// Drop-off sequence: enables each rider's Animation and CharterScript and waits t (12 s from
	/// parking2). It then hides them and restores what parking2 turned off: controls,
	/// CarController, Rotation, a dynamic rigidbody and TimeController.
	/// </summary>
	IEnumerator DropOffPrisoners(float t)
	{
		prisoner1.GetComponent<Animation>().enabled = true;
		prisoner1.GetComponent<CharterScript>().enabled = true;
		prisoner2.GetComponent<Animation>().enabled = true;
		prisoner2.GetComponent<CharterScript>().enabled = true;
		prisoner3.GetComponent<Animation>().enabled = true;
		prisoner3.GetComponent<CharterScript>().enabled = true;
		prisoner4.GetComponent<Animation>().enabled = true;
		prisoner4.GetComponent<CharterScript>().enabled = true;
		police.GetComponent<Animation>().enabled = true;
		police.GetComponent<CharterScript>().enabled = true;
		yield return new WaitForSeconds(t);
		prisoner1.SetActive(false);
		prisoner2.SetActive(false);
		prisoner3.SetActive(false);
		prisoner4.SetActive(false);
		police.SetActive(false);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget3");
		controls.SetActive(true);
		bus.GetComponent<CarController>().enabled = true;
		bus.GetComponent<Rotation>().enabled=true;
		transform.rigidbody.isKinematic=false;
		GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled=true;
		
	}
	
	
}
