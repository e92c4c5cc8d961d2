/*
 * Drives Store and HouseManager in the Garage scene that Scenes builds, calling their button
 * methods directly and checking shown objects, texts and PlayerPrefs. Tests wait between calls
 * where an effect appears only after later frames, such as a scene change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Play {

	/// <summary>
	/// Looked up again at each use, so after a second Open within one test these reach the new
	/// scene's scripts.
	/// </summary>
	static Store store => Script<Store> ();
	static HouseManager houseShop => Script<HouseManager> ();

	static int LitBars(){
		// Counts the shown Lit child 0 of each EngineSpecs bar: truck 0 gives 2, truck 1 gives 3,
		// truck 3 gives 5.
		return Enumerable.Range (0, store.EngineSpecs.childCount).Count (j => store.EngineSpecs.GetChild (j).GetChild (0).gameObject.activeSelf);
	}

	static void OpenHouseShop(params (string key, int value)[] saved){
		Open ("Garage", saved);
		store.Chart ();
		Wait (0.02f);
	}

	[Fact]
	public void BrowsingShowsEachTruckWithItsPriceOrSelect(){
		Open ("Garage");
		Assert.Equal (2, LitBars ());
		Assert.True (store.select.gameObject.activeSelf);

		store.Next ();
		Wait (0.02f);
		Assert.True (store.vehicles [1].gameObject.activeSelf);
		Assert.False (store.vehicles [0].gameObject.activeSelf);
		Assert.Equal (3, LitBars ());
		// vehiclePrice[1] is 2000, shown as the locked truck's price.
		Assert.Equal ("2000", store.price.text);
		Assert.True (store.Lock.gameObject.activeSelf);
		Assert.True (store.buy.gameObject.activeSelf);
		Assert.False (store.select.gameObject.activeSelf);
	}

	[Fact]
	public void TruckListWrapsAtBothEnds(){
		Open ("Garage");
		store.Pre ();
		Assert.True (store.vehicles [3].gameObject.activeSelf);
		Assert.Equal (5, LitBars ());
		store.Next ();
		Assert.True (store.vehicles [0].gameObject.activeSelf);
		Assert.Equal (2, LitBars ());
	}

	[Fact]
	public void BuyingATruckTakesItsPriceOrAsksForCash(){
		// 2500 minus truck 1's 2000 leaves 500, which is too little for truck 2 at 5000, so the
		// cash dialog opens.
		Open ("Garage", ("Earning", 2500));
		store.Next ();
		Wait (0.02f);
		store.Unlock ();
		Assert.Equal (500, PlayerPrefs.GetInt ("Earning"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Vehicle1"));

		store.Next ();
		Wait (0.02f);
		store.Unlock ();
		Assert.True (store.cashDialog.activeSelf);
		Assert.False (store.Vehicles.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("Vehicle2"));
		store.Ok ();
		Assert.False (store.cashDialog.activeSelf);
		Assert.True (store.Vehicles.activeSelf);
	}

	[Fact]
	public void PlayNowShowsTheLoadThenDrives(){
		// Level 4 selects load 4, and Next moves the pick to truck 1.
		GameConstants.levelToLoad = 4;
		Open ("Garage");
		store.Next ();
		store.PlayNow ();
		Wait (0.6f);
		Assert.True (store.Luggage.activeSelf);
		Assert.True (store.luggage [4].gameObject.activeSelf);
		// The level loads within 2.1 s of PlayNow in all.
		Wait (1.5f);
		Assert.Equal ("Level", Scene);
		Assert.Equal (1, GameConstants.truckToActive);
		Assert.Equal (4, GameConstants.luggageToActive);
	}

	[Fact]
	public void SelectDrivesAtOnce(){
		Open ("Garage");
		store.Select ();
		Wait (0.02f);
		Assert.Equal ("Level", Scene);
		Assert.Equal (0, GameConstants.truckToActive);
	}

	[Fact]
	public void BackLeavesTheListOrTheLoadPreview(){
		Open ("Garage");
		store.PlayNow ();
		Wait (0.6f);
		store.Back ();
		Assert.False (store.Luggage.activeSelf);
		// Right is locked right after Back and is clickable again 0.3 s later.
		Assert.False (store.right.interactable);
		Wait (0.3f);
		Assert.True (store.right.interactable);
		Assert.Equal ("Garage", Scene);

		Open ("Garage");
		store.Back ();
		Assert.False (store.Vehicles.activeSelf);
		Assert.True (store.Loading.activeSelf);
		// 52 frames go by before LS is the scene.
		Wait (1.04f);
		Assert.Equal ("LS", Scene);
	}

	[Fact]
	public void ChartOpensTheHouseShop(){
		OpenHouseShop (("Earning", 700));
		Assert.False (store.Garage.gameObject.activeSelf);
		Assert.False (store.TSUI.activeSelf);
		Assert.True (store.HSUI.activeSelf);
		Assert.True (houseShop.enabled);
		Assert.Equal ("700", houseShop.TotalEarning.text);
	}

	[Fact]
	public void HouseShopBuysAPartAtItsExactPrice(){
		// Part 0 costs exactly the 500 held and needs level 2, so it is bought; part 1 at 800 then
		// finds 0 cash.
		OpenHouseShop (("Levels", 3), ("Earning", 500));
		houseShop.Purchase (0);
		Assert.Equal (0, PlayerPrefs.GetInt ("Earning"));
		Assert.Equal (1, PlayerPrefs.GetInt ("House0"));
		Assert.Equal ("0", houseShop.TotalEarning.text);
		Assert.True (houseShop.View.interactable);
		// Per PartButtons, child 2 is the Owned mark and child 1 the Locked mark.
		Assert.True (houseShop.AllButtons [0].transform.GetChild (2).gameObject.activeSelf);
		Assert.False (houseShop.AllButtons [0].transform.GetChild (1).gameObject.activeSelf);

		houseShop.Purchase (1);
		Assert.True (houseShop.purchasePanel.gameObject.activeSelf);
		Assert.Equal ("You Don't Have\nEnough Cash To\nMake This Purchase !!", houseShop.purchaseText.text);
		Assert.Equal (0, PlayerPrefs.GetInt ("House1"));
		houseShop.Ok ();
		Assert.False (houseShop.purchasePanel.gameObject.activeSelf);
	}

	[Fact]
	public void HouseShopPartsUnlockAtTheirLevels(){
		// The level part i needs; the purchase is refused one level short and succeeds at it. 3000
		// cash covers the dearest part.
		int[] needed = { 2, 3, 3, 3, 3, 3, 6, 3, 8, 8, 6, 8 };
		for (int i = 0; i < needed.Length; i++) {
			Open ("Garage", ("Levels", needed [i] - 1), ("Earning", 3000));
			houseShop.Purchase (i);
			Assert.StartsWith ("Please Transport", houseShop.purchaseText.text);
			PlayerPrefs.SetInt ("Levels", needed [i]);
			houseShop.Purchase (i);
			Assert.Equal (1, PlayerPrefs.GetInt ("House" + i));
		}
	}

	[Fact]
	public void ViewingTheHouseShowsOwnedPartsUntilCancel(){
		OpenHouseShop (("House5", 1));
		houseShop.ViewHouse ();
		// Only parts saved as owned are shown: House5 is set and House4 is not.
		Assert.True (houseShop.House.GetChild (5).gameObject.activeSelf);
		Assert.False (houseShop.House.GetChild (4).gameObject.activeSelf);
		Assert.True (houseShop.H_Cam.gameObject.activeSelf);
		Assert.False (houseShop.T_Cam.gameObject.activeSelf);
		Assert.Same (houseShop.skybox, RenderSettings.skybox);
		// The hand is shown once about a second has passed.
		Wait (1.02f);
		Assert.True (houseShop.hand.gameObject.activeSelf);

		houseShop.CancelClick ();
		Assert.True (houseShop.T_Cam.gameObject.activeSelf);
		Assert.Same (houseShop.defaulSky, RenderSettings.skybox);
		Assert.True (houseShop.HSUI.activeSelf);
		Assert.False (houseShop.H_Envo.gameObject.activeSelf);
	}

	[Fact]
	public void HouseShopBackReturnsToTheTrucks(){
		OpenHouseShop ();
		houseShop.HS_Back ();
		Assert.True (store.TSUI.activeSelf);
		Assert.False (store.HSUI.activeSelf);
		Assert.True (store.Garage.gameObject.activeSelf);
		Assert.False (houseShop.enabled);
	}
}
