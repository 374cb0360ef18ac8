using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the example's scene from empty PlayerPrefs, sends messages as the example does
// and reads the log lines
public abstract class GameTest
{
	protected PlayerControls player;
	protected StringWriter log = new StringWriter();

	protected GameTest()
	{
		// Leaves an empty dictionary in place, so a PlayerPrefs.txt left by an earlier Save is
		// never read back in and every test starts from no prefs.
		PlayerPrefs.DeleteAll();
		// Debug.Log writes to Console, so redirecting it here lets the tests assert on logged
		// lines such as the store and GameCenter messages.
		Console.SetOut(log);
	}

	// The scene, after its first frame
	protected void Launch()
	{
		player = Scene.Build();
		Host.Frame();
	}

	protected void Frames(int count)
	{
		for (int i = 0; i < count; i++) Host.Frame();
	}

	// Frames until it is done; how many it took
	protected int Until(Func<bool> done, int most = 900)
	{
		// Counts from 1, so the returned count is the number of frames run, including the one that
		// made done true.
		for (int i = 1; i <= most; i++)
		{
			Host.Frame();
			if (done()) return i;
		}
		throw new Xunit.Sdk.XunitException("not done after " + most + " frames");
	}

	protected void Send(string method, object value = null)
	{
		player.gameObject.SendMessage(method, value);
	}

	// A new game, past its countdown
	protected void NewGame()
	{
		Send("gotoNewGame", false);
		Until(() => player.isNormalGame());
	}

	protected int Played(AudioClip clip)
	{
		int count = 0;
		foreach (AudioSource source in Resources.FindObjectsOfTypeAll(typeof(AudioSource)))
		{
			// Counts one-shots of this clip across every AudioSource, so a sound played from any
			// source is included.
			count += source.oneShots.FindAll(played => played == clip).Count;
		}
		return count;
	}
}
