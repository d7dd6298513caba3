using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each job played through the example's scenes.
public class JobTests {
	StringWriter printed = new StringWriter ();

	public JobTests () {
		// From here on Host and Debug.Log write into printed.
		Console.SetOut (printed);
	}

	// The commands' last line, after what the game printed since the last call.
	string Play (params string[] commands) {
		string line = null;
		foreach (string command in commands)
			line = Host.Run (command);
		// The logged lines come first and the status line last, so one regex can span both.
		line = printed + line;
		// Clearing printed keeps the next call from seeing this call's log.
		printed.GetStringBuilder ().Clear ();
		return line;
	}

	[Fact]
	public void LevelSelection () {
		PlayerPrefs.SetInt ("LevelOpen", 0);
		Assert.Contains ("LevelOpen 1 | open 1 |", Host.Start (false));
		Assert.Contains ("scene LevelSelection", Play ("click 2"));
		Assert.Contains ("scene 1 |", Play ("click 1"));
		Assert.Contains ("scene Start", Play ("load LevelSelection", "click back"));
	}

	[Fact]
	public void Countdown () {
		Host.Start (false);
		Assert.Contains ("time 299 | timeScale 1 |", Play ("load 1"));
		Assert.Contains ("time 0 | timeScale 0 | dialogs timesUp |", Play ("wait 301"));
	}

	[Fact]
	public void Pause () {
		Host.Start (false);
		Assert.Matches ("start .*\n.*fetch interstitial default\n.*show interstitial default", Play ("load 1", "click pause"));
		Assert.Contains ("time 299 | timeScale 0 | dialogs paused |", Play ("wait 5"));
		// The test expects the new level to run at timeScale 1, although the paused scene left it
		// at 0 and Start is not called again.
		Assert.Contains ("time 298 | timeScale 1 |", Play ("load LevelSelection", "click 1", "wait 2"));
	}

	[Fact]
	public void Delivery () {
		PlayerPrefs.SetInt ("LevelOpen", 1);
		Host.Start (false);
		Assert.Matches ("police .* hidden \\| bus 20,1,2 kinematic .* prisoner1", Play ("load 1", "enter parking1"));
		Assert.Contains ("dialogs none | passengers police |", Play ("wait 15.76"));
		// Together with the wait above, this pins the exact frame in which the delivery ends.
		Assert.Contains ("dialogs success | passengers none |", Play ("wait 0.02"));
		Assert.Contains ("open 1 2 |", Play ("load LevelSelection"));
	}

	[Fact]
	public void DropOffAndFinalParking () {
		Host.Start (false);
		Assert.Matches ("time 299 .* controls hidden \\| bus 20,0.5,2 kinematic .* camera prisoner1", Play ("load 1", "enter parking2", "wait 11.96"));
		Assert.False (Host.Find ("bus").GetComponent<CarController> ().enabled);
		Assert.Matches ("time 298 .* controls shown \\| bus 20,0.5,2 \\| arrow parking2 \\| camera bus", Play ("wait 1.02"));
		Assert.True (Host.Find ("bus").GetComponent<CarController> ().enabled);
		Assert.Contains ("arrow parking3", Play ("leave parking2"));
		Assert.Contains ("dialogs success | passengers none | controls shown | bus 30,0.5,2 kinematic", Play ("enter parking3"));
	}

	[Fact]
	public void Crash () {
		Host.Start (false);
		Assert.DoesNotContain ("failed", Play ("load 1", "hit ground", "hit parkingRef"));
		Assert.Matches ("its sound\n.*a clip(.|\n)*dialogs failed .* bus 0,1,0 kinematic", Play ("hit cone"));
		// A second hit without an exit plays nothing; clear sends OnCollisionExit and re-arms the
		// sound.
		Assert.DoesNotContain ("plays", Play ("hit cone"));
		Assert.Contains ("plays", Play ("clear cone", "hit cone"));
	}

	[Fact]
	public void Android () {
		Host.Start (false);
		// With no commands, Play returns only what was logged since the last call, here during
		// Start.
		Assert.DoesNotContain ("CreateExitDialog", Play ());
		Host.Start (true);
		Assert.Contains ("CreateExitDialog", Play ());
		Assert.Contains ("scene Start", Play ("escape"));
		Assert.Contains ("scene Start", Play ("load 1", "escape"));
	}

	[Fact]
	public void LevelOpenRules () {
		PlayerPrefs.SetInt ("LevelOpen", 15);
		Host.Start (false);
		Assert.Matches ("LevelOpen 15 .* dialogs success", Play ("load 3", "enter level_3_parking"));
		// Clearing the newest open level, 15, raises LevelOpen to 16, while clearing level 3
		// leaves it unchanged, as Dia_Success decides.
		Assert.Contains ("LevelOpen 16 |", Play ("load 15", "enter level_3_parking"));
		Assert.Contains ("LevelOpen 15 | open 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 |", Play ("load LevelSelection"));
	}
}
