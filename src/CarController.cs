/*
 * An empty script that the host adds to the bus; tests read its enabled flag.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
}
