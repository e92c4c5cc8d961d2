/*
 * Boot resets the engine, gives it the build list and Build as its scene builder, and runs frame 0
 * so that the AdsManager awakes and marks itself kept; LoadScene then only queues the first scene.
 * On the next Engine.Frame the engine drops every object that is not kept and calls Build, which
 * clears wired and makes the named scene's objects. The builders set each script's fields through
 * Make, Clickable, Row, SpecBars and PartButtons. The child order they create is what scripts and
 * tests reach through GetChild. Objects made hidden keep their scripts from awaking until shown,
 * since the engine awakes only active objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds each scene's objects with the game's classes and wires their fields, as
/// the scene files would. MM and LS hold no code of this game, so loading them builds nothing.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Seconds per frame; Wait turns a span into whole frames with it, so Wait(0.6f) runs 30 frames
	/// and Wait(1.04f) runs 52.
	/// </summary>
	public const float frame = 0.02f;
	/// <summary>
	/// Build order: LoadScene by index reads this array, and a Scene's buildIndex is its position
	/// here, so House is 1 and Level is 4.
	/// </summary>
	public static readonly string[] buildList = { "MM", "House", "LS", "Garage", "Level" };
	/// <summary>
	/// Its length sets the truck count: four trucks in the garage and the level, five spec bars,
	/// and the saved keys Vehicle0 to Vehicle3 that Program prints.
	/// </summary>
	public static readonly int[] vehiclePrice = { 0, 2000, 5000, 9000 };
	/// <summary>
	/// Twelve parts: PartButtons prints these prices on their labels, and there are twelve
	/// HousePart objects and saved keys House0 to House11.
	/// </summary>
	public static readonly int[] partPrice = { 500, 800, 1000, 1000, 1000, 1000, 2500, 700, 1200, 1200, 1500, 3000 };

	// The buttons that fields name, by the "Class.Method" their click calls. A hidden or locked
	// button takes no click.
	public static readonly Dictionary<string, Button> wired = new Dictionary<string, Button> ();

	/// <summary>
	/// Starts the game: the build list, the ad object, awake and kept across scenes from the
	/// first frame, then the first scene, which the next frame loads.
	/// </summary>
	public static void Boot(string scene){
		// Clears the objects and routines of an earlier boot, so a test can boot again in the same
		// process.
		Engine.Reset ();
		Engine.buildScenes = buildList;
		Engine.buildScene = Build;
		new GameObject ("AdsManager").AddComponent<AdsManager> ();
		// No scene is pending yet, so this frame only awakes the AdsManager; its DontDestroyOnLoad
		// keeps it through the load that follows.
		Engine.Frame (0);
		// Only queues the scene; it is built at the start of the next Engine.Frame.
		SceneManager.LoadScene (scene);
	}

	// Runs frames for the given seconds.
	public static void Wait(float seconds){
		// Rounds to the nearest frame count; zero or a negative span runs no frame.
		for (int i = (int)System.Math.Round (seconds / frame); i > 0; i--) {
			Engine.Frame (frame);
		}
	}

	static void Build(string scene){
		// Empties the map first, so Program.Click never finds a button from the scene just
		// dropped.
		wired.Clear ();
		// Any other name, such as MM or LS, builds no object.
		if (scene == "Garage") {
			BuildGarage ();
		} else if (scene == "Level") {
			BuildLevel ();
		} else if (scene == "House") {
			BuildHouse ();
		}
	}

	/// <summary>
	/// The new GameObject adds itself to Engine.objects; a null parent leaves it at the root.
	/// </summary>
	static GameObject Make(string name, Transform parent, bool active = true){
		GameObject made = new GameObject (name);
		made.transform.SetParent (parent);
		made.SetActive (active);
		return made;
	}

	static T Make<T>(string name, Transform parent, bool active = true) where T : Component, new(){
		return Make (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// The key is the "Class.Method" text Program.Click matches; a later button with the same key
	/// replaces the earlier one.
	/// </summary>
	static Button Clickable(string name, Transform parent, string click, bool active = true){
		Button button = Make<Button> (name, parent, active);
		wired [click] = button;
		return button;
	}

	// Hidden objects named name0, name1, ...
	static Transform[] Row(string name, int count, Transform parent){
		Transform[] row = new Transform[count];
		for (int i = 0; i < count; i++) {
			// Child i of parent is named name plus i, so GetChild(i) reaches it as long as nothing
			// else was added to parent first.
			row [i] = Make (name + i, parent, false).transform;
		}
		return row;
	}

	// A spec bar for each truck and one more, each with its unlit light.
	static Transform SpecBars(string name){
		Transform bars = Make (name, null).transform;
		// vehiclePrice.Length + 1 gives five bars; LitBars in the tests counts the shown Lit child
		// 0 of each.
		foreach (Transform bar in Row ("Bar", vehiclePrice.Length + 1, bars)) {
			bar.gameObject.SetActive (true);
			Make ("Lit", bar, false);
		}
		return bars;
	}

	// The 12 part buttons: the price label (under its own child where priceUnderChild), then the
	// locked and the owned marks.
	static GameObject[] PartButtons(Transform parent, bool priceUnderChild){
		GameObject[] buttons = new GameObject[partPrice.Length];
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i] = Make ("Part" + i, parent);
			// Child 0 of each part is Price: either an empty holder with a Text named Label under
			// it, or itself the Text.
			Transform label = priceUnderChild ? Make ("Price", buttons [i].transform).transform : buttons [i].transform;
			Make<Text> (priceUnderChild ? "Label" : "Price", label).text = partPrice [i].ToString ();
			// Locked is child 1 and shown; Owned is child 2 and hidden. The tests read these
			// indices.
			Make ("Locked", buttons [i].transform);
			Make ("Owned", buttons [i].transform, false);
		}
		return buttons;
	}

	static void BuildGarage(){
		GameObject shop = Make ("Shop", null);
		Store store = shop.AddComponent<Store> ();
		HouseManager houseShop = shop.AddComponent<HouseManager> ();
		// Disabled, the engine gives HouseManager no Start or Update until it is enabled, though
		// its Awake still runs on this shown object.
		houseShop.enabled = false;
		shop.AddComponent<AudioSource> ();

		GameObject all3D = Make ("All3DObjects", null);
		// The chained assignments hand both scripts the same objects, so a change made through one
		// is seen by the other.
		store.All3DObject = houseShop.All3DObjects = all3D;
		store.Garage = houseShop.T_Garage = Make ("Garage", all3D.transform).transform;
		store.vehicles = Row ("Truck", vehiclePrice.Length, store.Garage);
		store.vehiclePrice = vehiclePrice;
		store.Luggage = Make ("Luggage", all3D.transform);
		// One load per level, nine in all, indexed by level.
		store.luggage = Row ("Load", GameConstants.Timer.Length, store.Luggage.transform);

		store.TSUI = houseShop.TSUI = Make ("TSUI", null);
		Transform tsui = store.TSUI.transform;
		store.Vehicles = Make ("Vehicles", tsui);
		store.buy = Clickable ("Buy", tsui, "Store.Unlock");
		store.select = Clickable ("Select", tsui, "Store.Select");
		store.left = Clickable ("Left", tsui, "Store.Pre");
		store.right = Clickable ("Right", tsui, "Store.Next");
		store.price = Make<Text> ("Price", tsui);
		store.TotalEarning = Make<Text> ("TotalEarning", tsui);
		store.Lock = Make<Image> ("Lock", tsui);
		store.cashDialog = Make ("CashDialog", tsui, false);
		store.Loading = Make ("Loading", null, false);
		store.hand = Make<Image> ("Hand", tsui, false);
		store.EngineSpecs = SpecBars ("EngineSpecs");
		store.FuelSpecs = SpecBars ("FuelSpecs");

		// The truck UI starts shown and the house shop UI hidden.
		store.HSUI = houseShop.HSUI = Make ("HSUI", null, false);
		Transform hsui = store.HSUI.transform;
		houseShop.AllButtons = PartButtons (hsui, true);
		houseShop.TotalEarning = Make<Text> ("TotalEarning", hsui);
		houseShop.View = Clickable ("View", hsui, "HouseManager.ViewHouse");
		// Not interactable at first, so Program.Click refuses View.
		houseShop.View.interactable = false;
		// Cancel starts hidden at the root, so Program.Click refuses it until a script shows it.
		houseShop.Cancel = Clickable ("Cancel", null, "HouseManager.CancelClick", false);
		houseShop.purchasePanel = Make<Image> ("PurchasePanel", null, false);
		houseShop.purchaseText = Make<Text> ("PurchaseText", houseShop.purchasePanel.transform);
		houseShop.hand = Make<Image> ("HouseHand", null, false);
		houseShop.T_Cam = Make<Camera> ("TruckCamera", null);
		// The truck camera starts shown and the house camera hidden.
		houseShop.H_Cam = Make<Camera> ("HouseCamera", null, false);
		houseShop.H_Envo = Make ("H_Envo", null, false).transform;
		houseShop.House = Make ("Home", houseShop.H_Envo).transform;
		Row ("HousePart", partPrice.Length, houseShop.House);
		// Program prints a skybox by its material name, so these names tell the two skies apart in
		// the output.
		houseShop.skybox = new Material ("HouseSky");
		houseShop.defaulSky = new Material ("GarageSky");
	}

	static void BuildLevel(){
		GameObject hud = Make ("HUD", null);
		UIHandler ui = hud.AddComponent<UIHandler> ();
		hud.AddComponent<AudioSource> ();
		Transform t = hud.transform;
		ui.Forward = Clickable ("Forward", t, "UIHandler.ForwardClick");
		// Backward starts hidden and Forward shown.
		ui.Backward = Clickable ("Backward", t, "UIHandler.BackwardClick", false);
		ui.Accel = Make ("Accel", t);
		ui.DeAccel = Make ("DeAccel", t, false);
		ui.Steer = Make ("Steer", t);
		ui.Arrows = Make ("Arrows", t);
		ui.t_timer = Make<Text> ("Timer", t);
		ui.complete = Make<Image> ("CompletePanel", t, false);
		ui.fail = Make<Image> ("FailPanel", t, false);
		ui.pause = Make<Image> ("PausePanel", t, false);
		ui.objective = Make<Image> ("ObjectivePanel", t, false);
		ui.t_obj = Make<Text> ("Objective", ui.objective.transform);

		GameController controller = Make<GameController> ("GameController", null);
		// Two reverse lights, both hidden.
		controller.T_Lights = Row ("ReverseLight", 2, controller.transform);
		Make<Stats> ("Stats", null);
		Gameplay gameplay = Make<Gameplay> ("Gameplay", null);
		gameplay.trucks = Row ("Truck", vehiclePrice.Length, gameplay.transform);
		gameplay.luggage = Row ("Load", GameConstants.Timer.Length, gameplay.transform);
	}

	static void BuildHouse(){
		GameObject screen = Make ("HouseScreen", null);
		House house = screen.AddComponent<House> ();
		screen.AddComponent<AudioSource> ();
		house.H_Envo = Make ("H_Envo", null, false).transform;
		house.Home = Make ("Home", house.H_Envo).transform;
		Row ("HousePart", partPrice.Length, house.Home);
		house.HSUI = Make ("HSUI", null);
		// With false, each part's Price child is itself the Text.
		house.AllButtons = PartButtons (house.HSUI.transform, false);
		house.TotalEarning = Make<Text> ("TotalEarning", house.HSUI.transform);
		house.View = Clickable ("View", house.HSUI.transform, "House.ViewHouse");
		house.View.interactable = false;
		house.Cancel = Clickable ("Cancel", null, "House.CancelClick", false);
		house.purchasePanel = Make<Image> ("PurchasePanel", null, false);
		house.purchaseText = Make<Text> ("PurchaseText", house.purchasePanel.transform);
		house.storyTeller = Make<Image> ("StoryTeller", null, false);
		house.story = Make<Text> ("Story", house.storyTeller.transform);
		house.hand = Make<Image> ("Hand", null, false);
		// Here Loading is an Image, while the garage makes a plain object.
		house.Loading = Make<Image> ("Loading", null, false);
		house.noAdsPanel = Make<Image> ("NoAdsPanel", null, false);

		GameObject wife = Make ("Wife", null);
		wife.AddComponent<WifeHandler> ();
		wife.AddComponent<Animator> ();
		foreach (string zone in new[] { "Stop", "Argu", "A_Stop" }) {
			// Each zone is tagged with its name without "Zone", and its Collider lets
			// Program.Enter find it by that tag.
			Make<Collider> (zone + "Zone", null).gameObject.tag = zone;
		}
		CPC_DEMO_UpDown marker = Make<CPC_DEMO_UpDown> ("Marker", null);
		marker.height = 0.5f;
		marker.speed = 2;
		// Program prints this object's y with two decimals as its height.
		marker.transform.position = new Vector3 (0, 2, 0);
	}
}
