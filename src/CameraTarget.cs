using UnityEngine;

// Keeps the main camera turned to the bus, or to the passengers.
public class CameraTarget : MonoBehaviour {
	public Transform bus;
	public Transform passengers;
	Transform target;

	void Start () {
		target = bus;
	}

	void Update () {
		transform.LookAt (target);
	}

	// collisiondetector sends these up from the main camera.
	void SetTar () {
		target = passengers;
	}

	void ChangeTarget2 () {
		target = passengers;
	}

	void ChangeTarget3 () {
		target = bus;
	}
}
