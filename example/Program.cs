using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StartApp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part at the console. It opens the scene named by the first argument
/// (else House), then takes one line at a time, runs one frame and prints what changed.
/// </summary>
public static class Program {

	static readonly string[] savedKeys = new[] { "Levels", "Earning", "Sound", "ControlType", "HandCycle" }
		.Concat (Scenes.vehiclePrice.Select ((price, i) => "Vehicle" + i))
		.Concat (Scenes.partPrice.Select ((price, i) => "House" + i)).ToArray ();

	public static void Main(string[] args){
		Scenes.Boot (args.Length > 0 ? args [0] : "House");
		Step (() => { });
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Step (() => Run (line.Split (' ', StringSplitOptions.RemoveEmptyEntries)));
		}
	}

	static void Step(Action input){
		var (settings, objects) = Snapshot ();
		input ();
		Engine.Frame (Scenes.frame);
		var (newSettings, newObjects) = Snapshot ();
		foreach (var (key, value) in newSettings) {
			if (settings [key] != value) {
				Console.WriteLine (key + ": " + value);
			}
		}
		// A new scene shows its texts; otherwise only what changed is printed.
		bool newScene = settings ["scene"] != newSettings ["scene"];
		foreach (var (key, value) in newObjects) {
			if (newScene ? key.EndsWith (" text") && value != "\"\"" : objects.GetValueOrDefault (key) != value) {
				Console.WriteLine (key + ": " + value);
			}
		}
	}

	static void Run(string[] words){
		if (words.Length == 0) {
			return;
		}
		try {
			switch (words [0]) {
			case "wait":
				Scenes.Wait (float.Parse (words [1]));
				return;
			case "enter":
				Enter (words [1]);
				return;
			case "pref":
				PlayerPrefs.SetInt (words [1], int.Parse (words [2]));
				return;
			case "level":
				GameConstants.levelToLoad = int.Parse (words [1]);
				return;
			case "load":
				SceneManager.LoadScene (words [1]);
				return;
			}
			Click (words [0], words.Skip (1).Select (word => (object)int.Parse (word)).ToArray ());
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException) {
			Console.WriteLine ("cannot read: " + string.Join (" ", words));
		}
	}

	// A click on the button that calls Class.Method of a script in the open scene.
	static void Click(string click, object[] args){
		string[] name = click.Split ('.');
		MonoBehaviour script = Engine.objects.SelectMany (o => o.GetComponents<MonoBehaviour> ()).FirstOrDefault (b => b.GetType ().Name == name [0]);
		MethodInfo method = name.Length == 2 ? script?.GetType ().GetMethod (name [1], BindingFlags.Public | BindingFlags.Instance) : null;
		if (method == null || method.GetParameters ().Length != args.Length) {
			Console.WriteLine ("no " + click + (args.Length > 0 ? " N" : "") + " in this scene");
		} else if (Scenes.wired.TryGetValue (click, out Button button) && !(button.gameObject.activeSelf && button.interactable)) {
			Console.WriteLine (click + ": the button takes no click now");
		} else {
			Script (() => method.Invoke (script, args));
		}
	}

	// The wife walks into the zone tagged tag, while its trigger is on.
	static void Enter(string tag){
		WifeHandler wife = Engine.objects.Select (o => o.GetComponent<WifeHandler> ()).FirstOrDefault (w => w != null);
		GameObject zone = Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeSelf && o.GetComponent<Collider> () != null);
		if (wife == null || zone == null) {
			Console.WriteLine ("no zone tagged " + tag + " to enter");
		} else {
			Script (() => wife.OnTriggerEnter (zone.GetComponent<Collider> ()));
		}
	}

	// A script's exception is logged as the engine's console logs it, and the run goes on.
	static void Script(Action call){
		try {
			call ();
		} catch (Exception e) {
			Debug.LogException (e is TargetInvocationException invocation ? invocation.InnerException : e);
		}
	}

	static string Path(Transform t){
		return t.parent == null ? t.gameObject.name : Path (t.parent) + "/" + t.gameObject.name;
	}

	// What a player would notice: the settings of the game, and each object of the open scenes.
	static (Dictionary<string, string>, Dictionary<string, string>) Snapshot(){
		var settings = new Dictionary<string, string> {
			["scene"] = SceneManager.GetActiveScene ().name,
			["volume"] = AudioListener.volume.ToString (),
			["time scale"] = Time.timeScale.ToString (),
			["skybox"] = RenderSettings.skybox?.name ?? "none",
			["banners"] = StartAppWrapper.banners.Count == 0 ? "none" : string.Join (", ", StartAppWrapper.banners),
			["ads shown"] = StartAppWrapper.adsShown.ToString (),
			["rewarded videos watched"] = StartAppWrapper.videosShown.ToString (),
		};
		foreach (string key in savedKeys) {
			settings ["saved " + key] = PlayerPrefs.GetInt (key).ToString ();
		}
		var objects = new Dictionary<string, string> ();
		foreach (GameObject o in Engine.objects) {
			string path = Path (o.transform);
			objects [path] = o.activeSelf ? "shown" : "hidden";
			foreach (Component c in o.GetComponents<Component> ()) {
				if (c is Text text) {
					objects [path + " text"] = "\"" + text.text.Replace ("\n", "\\n") + "\"";
				} else if (c is Button button) {
					objects [path + " clickable"] = button.interactable ? "yes" : "no";
				} else if (c is Animator animator) {
					objects [path + " animator"] = "Stop " + animator.GetBool ("Stop") + ", Argu " + animator.GetBool ("Argu");
				} else if (c is AudioSource sound) {
					objects [path + " sounds played"] = sound.playCount.ToString ();
				} else if (c is CPC_DEMO_UpDown) {
					objects [path + " height"] = o.transform.position.y.ToString ("0.00");
				} else if (c is MonoBehaviour script) {
					objects [path + " " + c.GetType ().Name] = script.enabled ? "enabled" : "disabled";
				}
			}
		}
		return (settings, objects);
	}
}
