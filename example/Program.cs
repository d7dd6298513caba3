// The example host plays Unity's part, run by the commands that the README lists.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Level scene names are the strings 1 to 15. They follow Start, Menu and LevelSelection in the
/// build list, so level n sits at build index n + 2.
/// </summary>
public static class Host {
	static string[] levels = Enumerable.Range (1, 15).Select (i => i.ToString ()).ToArray ();
	/// <summary>
	/// Each name is both a GameDialogs field and the name of the object BuildLevel assigns to it by
	/// reflection, so these must match the field names.
	/// </summary>
	static string[] dialogs = { "paused", "timesUp", "failed", "success" };
	/// <summary>
	/// Each name must be a public field of collisiondetector, because BuildLevel sets them with
	/// GetField.
	/// </summary>
	static string[] passengers = { "prisoner1", "prisoner2", "prisoner3", "prisoner4", "police" };
	/// <summary>
	/// The entries come in pairs: a command word at an even index, then the method sent to the bus.
	/// So hit, at 4, sends OnCollisionEnter, and indices from 4 up wrap the target in a Collision.
	/// </summary>
	static string[] messages = { "enter", "OnTriggerEnter", "leave", "OnTriggerExit", "hit", "OnCollisionEnter", "clear", "OnCollisionExit" };

	public static void Main (string[] args) {
		Console.WriteLine (Start (args.Contains ("android")));
		for (string line; (line = Console.ReadLine ()) != null;)
			Console.WriteLine (Run (line));
	}

	public static string Start (bool android) {
		Application.levels = new [] { "Start", "Menu", "LevelSelection" }.Concat (levels).ToArray ();
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// Application.Load clears GameObject.scene before calling Build, so Build always fills an
		// empty scene.
		Application.build = Build;
		// Dia_Failed and Dia_Success leave timeScale at 0, and Time is static, so each Start
		// restores full speed.
		Time.timeScale = 1;
		// The load is only requested here; the frames that Run plays complete it.
		return Run ("load LevelSelection");
	}

	public static string Run (string line) {
		// The appended space guarantees two parts: "load" splits into "load" and "", and "click
		// back" into "click" and "back".
		string[] words = (line + " ").Split (new [] { ' ' }, 2);
		string command = words [0], name = words [1].Trim ();
		// Finds the named collider even when it is disabled, such as a locked level;
		// Physics.Raycast later skips disabled ones, so clicking it does nothing.
		Collider target = GameObject.scene.Select (o => o.GetComponent<Collider> ()).FirstOrDefault (c => c != null && c.name == name);
		GameObject bus = Find ("bus");
		// Gives -1 for other commands, and -1 % 2 is -1 in C#, so those commands never take the
		// message branch.
		int message = Array.IndexOf (messages, command);
		// The default is one frame, because 0.02 / 0.02 rounds to 1.
		double seconds = 0.02;
		if (command == "load")
			Application.LoadLevel (name);
		else if (command == "escape")
			Input.keyUp = KeyCode.Escape;
		else if (command == "wait" && double.TryParse (name, out seconds)) {
		} else if (command == "click" && target != null) {
			// The click lands on the target's own position, inside Raycast's half-unit window in x
			// and y.
			Input.mousePosition = target.transform.position;
			Input.buttonDown = true;
		} else if (message % 2 == 0 && bus != null && target != null)
			bus.SendMessage (messages [message + 1], message < 4 ? target : (object)new Collision { collider = target });
		else
			return "unknown: " + line;
		// Converts seconds to 20 ms frames: wait 301 runs 15050 frames and wait 15.76 runs 788.
		for (int frame = 0; frame < Math.Round (seconds / 0.02); frame++) {
			MonoBehaviour.Frame (0.02f);
			// Input is cleared after the first frame, so a click or Escape is seen once.
			Input.buttonDown = false;
			Input.keyUp = KeyCode.None;
		}
		// A load completes in the next frame: play it.
		if (Application.asked >= 0)
			MonoBehaviour.Frame (0.02f);
		return Status ();
	}

	/// <summary>
	/// Returns the first object with that name in the loaded scene, or null.
	/// </summary>
	public static GameObject Find (string name) {
		return GameObject.scene.FirstOrDefault (o => o.name == name);
	}

	static string Status () {
		// An unset key reads as 0.
		string status = "scene " + Application.loadedLevelName + " | LevelOpen " + PlayerPrefs.GetInt ("LevelOpen");
		// Only LevelSelection builds "loading", so its presence selects the level-list report;
		// "open" lists the levels whose collider is enabled.
		if (Find ("loading") != null)
			return status + " | open " + Shown (levels, o => o.GetComponent<Collider> ().enabled) + " | loading " + Shown ("loading");
		GameObject bus = Find ("bus");
		// Start, Menu and unknown names build nothing, so only the scene and LevelOpen are
		// reported.
		if (bus == null)
			return status;
		Vector3 at = bus.transform.position;
		// These lookups rely on the objects that BuildLevel makes in every level.
		return status + " | time " + Find ("time").GetComponent<TextMesh> ().text + " | timeScale " + Time.timeScale
			+ " | dialogs " + Shown (dialogs, o => o.activeSelf) + " | passengers " + Shown (passengers, o => o.activeSelf)
			+ " | controls " + Shown ("controls") + " | bus " + at.x + "," + at.y + "," + at.z
			+ (bus.GetComponent<Rigidbody> ().isKinematic ? " kinematic" : "")
			+ " | arrow " + PointsAt ("arrow") + " | camera " + PointsAt ("Main Camera");
	}

	/// <summary>
	/// Lists the names whose object passes the test, or "none". Each name must exist in the scene,
	/// since the test receives Find's result.
	/// </summary>
	static string Shown (string[] names, Func<GameObject, bool> shown) {
		string[] all = names.Where (n => shown (Find (n))).ToArray ();
		return all.Length == 0 ? "none" : string.Join (" ", all);
	}

	static string Shown (string name) {
		return Find (name).activeSelf ? "shown" : "hidden";
	}

	/// <summary>
	/// LookAt sets forward to the offset from the object to its target, so this finds what the
	/// object last looked at, or null.
	/// </summary>
	static string PointsAt (string name) {
		Transform from = Find (name).transform;
		return GameObject.scene.Where (o => (o.transform.position - from.position).Equals (from.forward)).Select (o => o.name).FirstOrDefault ();
	}

	/// <summary>
	/// Objects sit on the x axis. A solid one gets a BoxCollider, which clicks and Run's target
	/// lookup need.
	/// </summary>
	static GameObject Make (string name, float x, bool solid, string tag = "Untagged", bool active = true) {
		GameObject o = new GameObject (name) { tag = tag, activeSelf = active };
		o.transform.position = new Vector3 (x, 0, 0);
		if (solid)
			o.AddComponent<BoxCollider> ();
		return o;
	}

	static void Build (string scene) {
		if (scene == "LevelSelection") {
			GameObject camera = Make ("Main Camera", 0, false, "MainCamera");
			camera.AddComponent<Camera> ();
			camera.AddComponent<AudioSource> ();
			LevelSelection selection = camera.AddComponent<LevelSelection> ();
			selection.backBtn = Make ("back", -1, true);
			selection.loading = Make ("loading", 0, false, "Untagged", false);
			// Level n stands at x = n, one unit apart, so a click hits only its own button.
			selection.levels = levels.Select ((n, i) => Make (n, i + 1, true)).ToArray ();
			foreach (GameObject level in selection.levels) {
				// All level colliders start disabled, so no level can be clicked until its
				// collider is enabled.
				level.GetComponent<Collider> ().enabled = false;
				level.AddComponent<SpriteRenderer> ();
			}
		} else if (levels.Contains (scene))
			BuildLevel ();
	}

	static void BuildLevel () {
		GameObject camera = Make ("Main Camera", 0, false, "MainCamera"), bus = Make ("bus", 0, true);
		// The bus starts at 0,1,0, the position the Crash test expects after a failure.
		bus.transform.position = new Vector3 (0, 1, 0);
		TimeController countdown = camera.AddComponent<TimeController> ();
		countdown.cam = camera.AddComponent<Camera> ();
		countdown.timeTM = Make ("time", 0, false).AddComponent<TextMesh> ();
		// At x = 100 the pause button is far from every other object.
		countdown.buttonPaused = Make ("pause", 100, true);
		GameDialogs dialogBoxes = camera.AddComponent<GameDialogs> ();
		foreach (string dialog in dialogs)
			typeof (GameDialogs).GetField (dialog).SetValue (dialogBoxes, Make (dialog, 0, false, "Untagged", false));
		// The script starts disabled, so Frame does not run its Start, which calls Dia_Success,
		// until something enables it.
		camera.AddComponent<level_2_final> ().enabled = false;
		bus.AddComponent<Rigidbody> ();
		bus.AddComponent<AudioSource> ();
		bus.AddComponent<CarController> ();
		bus.AddComponent<Rotation> ();
		collisiondetector detector = bus.AddComponent<collisiondetector> ();
		detector.bus = bus;
		detector.controls = Make ("controls", 0, false);
		for (int i = 0; i < passengers.Length; i++) {
			GameObject passenger = Make (passengers [i], 50 + i, false, "Untagged", false);
			passenger.AddComponent<Animation> ().enabled = false;
			passenger.AddComponent<CharterScript> ().enabled = false;
			typeof (collisiondetector).GetField (passengers [i]).SetValue (detector, passenger);
		}
		Make ("parking1", 10, true, "parking1");
		detector.parking = Make ("parking2", 20, true, "parking2");
		detector.parking_final = Make ("parking3", 30, true, "parking3", false);
		Make ("level_3_parking", 40, true, "level_3_parking");
		// The tests expect the bus to end at this spot after entering parking2.
		detector.parkingRef = Make ("parkingRef", 0, true, "parkref");
		detector.parkingRef.transform.position = new Vector3 (20, 0.5f, 2);
		detector.parkingRef.transform.rotation = new Quaternion { y = 0.7071f, w = 0.7071f };
		detector.parkingRef_final = Make ("parkingRef_final", 0, true, "parkref");
		detector.parkingRef_final.transform.position = new Vector3 (30, 0.5f, 2);
		CameraTarget follow = camera.AddComponent<CameraTarget> ();
		follow.bus = bus.transform;
		follow.passengers = detector.prisoner1.transform;
		TargetPod arrow = Make ("arrow", -5, false).AddComponent<TargetPod> ();
		arrow.arrowTarget = detector.parking;
		arrow.arrowTarget2 = detector.parking_final;
		Make ("ground", 0, true, "ground");
		Make ("cone", 5, true);
	}
}
