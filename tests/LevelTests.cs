/*
 * Drives the Level scene through its UIHandler and checks the objective panel, the start of the
 * drive, the countdown, the gear buttons, level completion, pause, leaving and the horn.
 * GameConstants are set before Open because the scene reads them when it loads. Play resets only
 * levelToLoad, so truckToActive and luggageToActive keep whatever an earlier test set.
 */
using StartApp;
using UnityEngine;
using Xunit;

public class LevelTests : Play {

	static UIHandler ui => Script<UIHandler> ();

	[Fact]
	public void StartShowsTheObjectiveAndObjOkStartsTheDrive(){
		GameConstants.levelToLoad = 2;
		GameConstants.truckToActive = 3;
		GameConstants.luggageToActive = 2;
		// Sound 1 gives full volume, and ControlType 1 shows the steering control instead of the
		// arrows.
		Open ("Level", ("Sound", 1), ("ControlType", 1));
		Assert.Contains (StartAppWrapper.BannerPosition.TOP, StartAppWrapper.banners);
		Assert.Equal (1, AudioListener.volume);
		Assert.True (ui.Steer.activeSelf);
		Assert.False (ui.Arrows.activeSelf);
		Assert.True (ui.objective.gameObject.activeSelf);
		Assert.Equal (GameConstants.LevelObj [2], ui.t_obj.text);

		ui.ObjOk ();
		// A short wait lets the frame after ObjOk run before the truck, luggage and timer are
		// checked.
		Wait (0.02f);
		Gameplay gameplay = Script<Gameplay> ();
		Assert.False (ui.objective.gameObject.activeSelf);
		Assert.True (Script<Stats> ().fuelCheck);
		Assert.True (gameplay.trucks [3].gameObject.activeSelf);
		Assert.False (gameplay.trucks [0].gameObject.activeSelf);
		Assert.True (gameplay.luggage [2].gameObject.activeSelf);
		Assert.False (gameplay.luggage [0].gameObject.activeSelf);
		// Level 2's clock already reads 02:59 one frame into the drive.
		Assert.Equal ("02:59", ui.t_timer.text);
	}

	[Fact]
	public void ClockCountsDownAndFailsASecondAfterZero(){
		Open ("Level");
		// With no ControlType saved, the arrows show.
		Assert.True (ui.Arrows.activeSelf);
		ui.ObjOk ();
		Wait (55.5f);
		// levelToLoad is left at 0 here and the clock reads as two minutes, since 120 − 55.5 =
		// 64.5 s shows as 01:04.
		Assert.Equal ("01:04", ui.t_timer.text);
		Wait (64.6f);
		Assert.Equal ("00:00", ui.t_timer.text);
		// The clock reaches 00:00 at 120.1 s, but the fail panel waits about one more second and
		// then stops time.
		Assert.False (ui.fail.gameObject.activeSelf);
		Wait (1.02f);
		Assert.True (ui.fail.gameObject.activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void GearsSwapTheButtonsAndReverseLights(){
		Open ("Level");
		Transform[] lights = Script<GameController> ().T_Lights;
		ui.ForwardClick ();
		Assert.True (ui.Backward.gameObject.activeSelf);
		Assert.False (ui.Forward.gameObject.activeSelf);
		Assert.True (lights [0].gameObject.activeSelf && lights [1].gameObject.activeSelf);
		ui.BackwardClick ();
		Assert.True (ui.Forward.gameObject.activeSelf);
		Assert.True (ui.Accel.activeSelf);
		Assert.False (lights [0].gameObject.activeSelf || lights [1].gameObject.activeSelf);
	}

	[Fact]
	public void CompleteUnlocksTheNextLevelAndPays(){
		GameConstants.levelToLoad = 3;
		// Completing the highest unlocked level raises Levels by one and pays that level's reward.
		Open ("Level", ("Levels", 3), ("Earning", 100));
		ui.Func_Complete ();
		Assert.Equal (4, PlayerPrefs.GetInt ("Levels"));
		Assert.Equal (100 + GameConstants.rewards [3], PlayerPrefs.GetInt ("Earning"));
		Wait (0.26f);
		// The complete panel appears after a delay, not at once.
		Assert.True (ui.complete.gameObject.activeSelf);
	}

	[Fact]
	public void ReplayedLevelUnlocksNothingButStillPays(){
		GameConstants.levelToLoad = 1;
		// Level 1 is below the saved 5, so Levels stays unchanged. Earning was never saved and
		// reads 0, so it equals the reward alone.
		Open ("Level", ("Levels", 5));
		ui.Func_Complete ();
		Assert.Equal (5, PlayerPrefs.GetInt ("Levels"));
		Assert.Equal (GameConstants.rewards [1], PlayerPrefs.GetInt ("Earning"));
	}

	[Fact]
	public void PauseHoldsTimeAndSoundUntilResume(){
		Open ("Level", ("Sound", 1));
		ui.ObjOk ();
		ui.Func_Pause ();
		Assert.True (ui.pause.gameObject.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (0, AudioListener.volume);
		Wait (2);
		ui.Func_Resume ();
		Wait (0.02f);
		Assert.False (ui.pause.gameObject.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, AudioListener.volume);
		// The two paused seconds did not count, so the two-minute clock shows 01:59 only a frame
		// after resuming.
		Assert.Equal ("01:59", ui.t_timer.text);
	}

	[Fact]
	public void LeavingShowsAnAdAndLoadsTheChosenScene(){
		foreach (var (leave, scene) in new (System.Action, string)[] { (() => ui.Home (), "MM"), (() => ui.DriveAgain (), "LS"), (() => ui.ConstructionSite (), "House") }) {
			Open ("Level");
			leave ();
			Wait (0.02f);
			Assert.Equal (scene, Scene);
		}
		// The ad count is reset once per test, so the three exits add up to 3.
		Assert.Equal (3, StartAppWrapper.adsShown);
	}

	[Fact]
	public void HornPlays(){
		Open ("Level");
		ui.Horn ();
		Assert.Equal (1, ui.GetComponent<AudioSource> ().playCount);
	}
}
