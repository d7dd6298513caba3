using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each job played through the example's scenes.
public class JobTests {
	StringWriter printed = new StringWriter ();

	public JobTests () {
		Console.SetOut (printed);
	}

	// The commands' last line, after what the game printed since the last call.
	string Play (params string[] commands) {
		string line = null;
		foreach (string command in commands)
			line = Host.Run (command);
		line = printed + line;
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
	public void Pause () {
		Host.Start (false);
		Assert.Matches ("start .*\n.*fetch interstitial default\n.*show interstitial default", Play ("load 1", "click pause"));
		Assert.Contains ("time 299 | timeScale 0 | dialogs paused |", Play ("wait 5"));
		Assert.Contains ("time 298 | timeScale 1 |", Play ("load LevelSelection", "click 1", "wait 2"));
	}
}
