using UnityEngine;

// collisiondetector switches this on at the final spots; it clears the level once.
public class level_2_final : MonoBehaviour {
	void Start () {
		GetComponent<GameDialogs> ().Dia_Success ();
	}
}
