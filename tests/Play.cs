global using static Scenes;
using System.Linq;
using StartApp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share static state (instances, saved values, time), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a scene as the player does: built by example's scene builders, its frames run by the
/// engine stand-in, each test from clean saved values.
/// </summary>
public abstract class Play {

	protected Play(){
		PlayerPrefs.DeleteAll ();
		StartAppWrapper.banners.Clear ();
		StartAppWrapper.adsShown = StartAppWrapper.videosShown = 0;
		StartAppWrapper.videoAvailable = true;
		GameConstants.levelToLoad = 0;
	}

	// Sets the saved values, starts the game on the scene and runs the frame that loads it.
	protected static void Open(string scene, params (string key, int value)[] saved){
		foreach (var (key, value) in saved) {
			PlayerPrefs.SetInt (key, value);
		}
		Boot (scene);
		Wait (frame);
	}

	protected static T Script<T>(){
		return Engine.objects.Select (o => o.GetComponent<T> ()).First (s => s != null);
	}

	protected static string Scene => SceneManager.GetActiveScene ().name;
}
