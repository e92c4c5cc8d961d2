/*
 * Drives the House scene through the public methods of its House script and checks the saved
 * values and the scene objects those methods leave behind. Each test starts from cleared saved
 * values, calls Open to load the scene, then invokes handlers directly and advances time with
 * Wait. Saved values persist across a second Open in the same test, so later steps see what
 * earlier steps wrote.
 */
using StartApp;
using UnityEngine;
using Xunit;

public class HouseTests : Play {

	/// <summary>
	/// Looked up anew on every use, not cached, so after a second Open this reads whatever House
	/// Script finds at that moment.
	/// </summary>
	static House house => Script<House> ();

	[Fact]
	public void StartTellsTheStoryOnceAndShowsWhatIsOwned(){
		// The banner is added before Open so the empty list afterwards shows that loading House
		// removed it, not that none ever existed.
		StartAppWrapper.addBanner (StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.TOP);
		Open ("House", ("Earning", 900), ("House2", 1));
		Assert.Empty (StartAppWrapper.banners);
		Assert.Equal ("900", house.TotalEarning.text);
		// Part 2 is saved as owned, so its button's first child text is empty and its third child
		// is active.
		Assert.Equal ("", house.AllButtons [2].transform.GetChild (0).GetComponent<UnityEngine.UI.Text> ().text);
		Assert.True (house.AllButtons [2].transform.GetChild (2).gameObject.activeSelf);
		Assert.True (house.View.interactable);
		Wait (0.5f);
		Assert.True (house.storyTeller.gameObject.activeSelf);
		// Shown by half a second and gone by about ten and a half seconds, so the story runs for a
		// bounded time.
		Wait (10);
		Assert.False (house.storyTeller.gameObject.activeSelf);

		// Reopening with HandCycle saved as 1 must leave the story teller hidden a second later.
		Open ("House", ("HandCycle", 1));
		Wait (1);
		Assert.False (house.storyTeller.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingAPartTakesItsPriceOrTellsWhatIsMissing(){
		Open ("House", ("Levels", 4), ("Earning", 600));
		// 600 becomes 100, so part 0 costs 500.
		house.Purchase (0);
		Assert.Equal (100, PlayerPrefs.GetInt ("Earning"));
		Assert.Equal (1, PlayerPrefs.GetInt ("House0"));
		Assert.Equal ("100", house.TotalEarning.text);
		Assert.False (house.AllButtons [0].transform.GetChild (1).gameObject.activeSelf);

		house.Purchase (1);
		Assert.True (house.purchasePanel.gameObject.activeSelf);
		Assert.Equal ("You Don't Have\nEnough Cash To\nMake This Purchase !!", house.purchaseText.text);
		// Level 4 does not exceed part 6's threshold of 7, so the message lists the loads still
		// needed instead.
		house.Purchase (6);
		Assert.Equal ("Please Transport\nSand, Gravel, Cement\nBricks, Iron and Carrier\nTo Construct Roof.", house.purchaseText.text);
		house.Ok ();
		Assert.False (house.purchasePanel.gameObject.activeSelf);
	}

	[Fact]
	public void PartsUnlockAboveTheirLevels(){
		// Level thresholds per part. A level equal to the threshold keeps the part locked and one
		// higher unlocks it, e.g. part 0 is refused at level 2 and bought at level 3.
		int[] above = { 2, 3, 3, 3, 3, 3, 7, 3, 8, 8, 6, 8 };
		for (int i = 0; i < above.Length; i++) {
			// Earning is exactly the part's price, so a zero balance afterwards proves the full
			// price was taken.
			Open ("House", ("Levels", above [i]), ("Earning", Scenes.partPrice [i]));
			house.Purchase (i);
			Assert.StartsWith ("Please Transport", house.purchaseText.text);
			// Written straight to saved values without reopening, so Purchase must read the level
			// when it is called.
			PlayerPrefs.SetInt ("Levels", above [i] + 1);
			house.Purchase (i);
			Assert.Equal (0, PlayerPrefs.GetInt ("Earning"));
			Assert.Equal (1, PlayerPrefs.GetInt ("House" + i));
		}
	}

	[Fact]
	public void ViewingTheHouseShowsOwnedPartsUntilCancel(){
		Open ("House", ("House9", 1));
		house.ViewHouse ();
		// Only part 9 is owned, so child 9 of Home shows and child 8 stays hidden.
		Assert.True (house.Home.GetChild (9).gameObject.activeSelf);
		Assert.False (house.Home.GetChild (8).gameObject.activeSelf);
		Assert.True (house.H_Envo.gameObject.activeSelf);
		Assert.False (house.HSUI.activeSelf);
		Assert.True (house.Cancel.gameObject.activeSelf);
		house.CancelClick ();
		Assert.True (house.HSUI.activeSelf);
		Assert.False (house.H_Envo.gameObject.activeSelf);
		Assert.False (house.Cancel.gameObject.activeSelf);
	}

	[Fact]
	public void RewardedVideoAddsFiveHundred(){
		Open ("House", ("Earning", 1200));
		// The reward adds 500 both to the saved Earning and to the shown total.
		house.show_RewardedVideo ();
		Assert.Equal (1700, PlayerPrefs.GetInt ("Earning"));
		Assert.Equal ("1700", house.TotalEarning.text);
	}

	[Fact]
	public void WithNoVideoTheNoAdsPanelShowsUntilCancel(){
		// Set after the Play constructor reset it to true, and before Open, so the scene sees no
		// video.
		StartAppWrapper.videoAvailable = false;
		Open ("House", ("Earning", 1200));
		house.show_RewardedVideo ();
		Assert.Equal (1200, PlayerPrefs.GetInt ("Earning"));
		Assert.True (house.noAdsPanel.gameObject.activeSelf);
		house.noAdsCancel ();
		Assert.False (house.noAdsPanel.gameObject.activeSelf);
	}

	[Fact]
	public void LeavingLoadsTheSceneBeforeOrAfter(){
		Open ("House");
		house.HS_Back ();
		Assert.True (house.Loading.gameObject.activeSelf);
		Assert.Equal (1, StartAppWrapper.adsShown);
		// Just over two seconds, enough for the delayed load to finish.
		Wait (2.04f);
		Assert.Equal ("MM", Scene);

		Open ("House");
		house.Next ();
		Wait (2.04f);
		Assert.Equal ("LS", Scene);
	}

	[Fact]
	public void WifeZonesSetHerFlagsOnceEach(){
		Open ("House");
		Animator anim = Script<Animator> ();
		WifeHandler wife = Script<WifeHandler> ();
		// Each zone is the first object carrying that tag. The order Stop, Argu, A_Stop matches
		// the calls below.
		Collider[] zones = System.Array.ConvertAll (new[] { "Stop", "Argu", "A_Stop" }, tag => Engine.objects.Find (o => o.tag == tag).GetComponent<Collider> ());

		wife.OnTriggerEnter (zones [0]);
		Assert.True (anim.GetBool ("Stop"));
		// Each zone deactivates itself on entry, so it can set her flags only once.
		Assert.False (zones [0].gameObject.activeSelf);
		wife.OnTriggerEnter (zones [1]);
		// Entering Argu clears Stop, and A_Stop later clears Argu and sets Stop again.
		Assert.False (anim.GetBool ("Stop"));
		Assert.True (anim.GetBool ("Argu"));
		Assert.False (zones [1].gameObject.activeSelf);
		wife.OnTriggerEnter (zones [2]);
		Assert.False (anim.GetBool ("Argu"));
		Assert.True (anim.GetBool ("Stop"));
		Assert.False (zones [2].gameObject.activeSelf);
	}

	[Fact]
	public void MarkerBobsAroundItsStartHeight(){
		Open ("House");
		Transform marker = Script<CPC_DEMO_UpDown> ().transform;
		Wait (0.76f);
		Assert.InRange (marker.position.y, 2.49f, 2.5f);
		// At 0.76 s the marker sits near 2.5 and at 2.34 s near 1.5, so it moves about one unit.
		Wait (1.58f);
		Assert.InRange (marker.position.y, 1.5f, 1.51f);
	}
}
