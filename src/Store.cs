/*
 * Runs a vehicle shop screen. The player cycles through vehicles with Next and Pre, and only the
 * shown model is active. Every frame, the spec bars, lock, price and buy or select buttons are
 * redrawn from the price table and the saved ownership flags. Earnings and ownership are stored in
 * PlayerPrefs under "Earning" and under "Vehicle" plus the index, so Unlock only has to write them
 * and Update shows the result. PlayNow or Select writes the chosen vehicle and the level's luggage
 * index into GameConstants, then loads the next scene in build order; Back returns to the "LS"
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Store : MonoBehaviour {

	public Transform[] vehicles;
	/// <summary>
	/// Index into vehicles and vehiclePrice; Next and Pre keep it between 0 and vehicles.Length - 1
	/// by wrapping around.
	/// </summary>
	int vehicleIndex;
	int luggageIndex;
	public int[] vehiclePrice;

	public Button buy;
	/// <summary>
	/// Price of the shown vehicle as Update copied it on the last frame; Unlock charges this value.
	/// </summary>
	int activeVehiclePrice;
	public Text price;
	public Text TotalEarning;
	public Button select;

	public GameObject cashDialog;
	public GameObject Loading;
	public GameObject Vehicles;
	public GameObject Luggage;


	public Transform[] luggage;
	public Image Lock;
	public Transform EngineSpecs;
	public Transform FuelSpecs;

	public Button left;
	public Button right;

	public GameObject TSUI;
	public GameObject HSUI;
	public Transform Garage;
	public GameObject All3DObject;
	public Image hand;

	void Awake(){

		// Only the stored values 1 and 0 change the volume; any other value keeps the current
		// AudioListener volume.
		if (PlayerPrefs.GetInt("Sound") == 1) {
			AudioListener.volume = 1;
		}

		if (PlayerPrefs.GetInt("Sound") == 0) {
			AudioListener.volume = 0;
		}

		vehicleIndex = 0;
		// Luggage follows the level chosen earlier, not anything the player picks on this screen.
		luggageIndex = GameConstants.levelToLoad;
	}

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;

		// The hint hand is shown only while the HandCycle pref is 0.
		if (PlayerPrefs.GetInt ("HandCycle") == 0) {
			StartCoroutine (dia_hand ());
		}
		ActiveVehicle (vehicleIndex);
		Luggage.SetActive (false);
		// The first vehicle is marked owned on every start, so it can be selected even with no
		// earnings.
		PlayerPrefs.SetInt ("Vehicle0", 1);
		// Turns on the first vehicleIndex + 2 spec bars, e.g. two bars for vehicle 0, so
		// EngineSpecs and FuelSpecs each need at least vehicles.Length + 1 children.
		for (int j = 0; j < vehicleIndex + 2; j++) {
			EngineSpecs.GetChild(j).GetChild(0).gameObject.SetActive(true);
			FuelSpecs.GetChild(j).GetChild(0).gameObject.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
		if (Vehicles.activeSelf) {
			if (!Luggage.activeSelf) {
				activeVehiclePrice = vehiclePrice [vehicleIndex];
				TotalEarning.text = PlayerPrefs.GetInt ("Earning").ToString ();
				// A vehicle counts as unlocked when its price is 0 or its Vehicle flag is 1; then
				// the price text is blanked, the lock is hidden and select replaces buy.
				if (activeVehiclePrice == 0 || PlayerPrefs.GetInt ("Vehicle" + vehicleIndex) == 1) {
					price.text = " ";
					Lock.gameObject.SetActive (false);
				} else {
					Lock.gameObject.SetActive (true);
					price.text = activeVehiclePrice.ToString ();
				}
				if (activeVehiclePrice == 0 || PlayerPrefs.GetInt ("Vehicle" + vehicleIndex) == 1) {
					buy.gameObject.SetActive (false);
					select.gameObject.SetActive (true);
					Lock.gameObject.SetActive (false);
				} else {
					buy.gameObject.SetActive (true);
					Lock.gameObject.SetActive (true);
					select.gameObject.SetActive (false);

				}
			}
		}
	}

	public void Next(){
		GetComponent<AudioSource> ().Play ();
		if (Vehicles.activeSelf) {
			if (!Luggage.activeSelf) {
				// Wraps past the last vehicle back to the first, e.g. with four vehicles index 3
				// goes to 0.
				if (vehicleIndex == vehicles.Length - 1) {
					vehicleIndex = 0;
				} else {
					vehicleIndex = vehicleIndex + 1;
				}
					
				// Clears every bar before lighting the new count; FuelSpecs is indexed with
				// EngineSpecs.childCount, so it needs at least as many children.
				for (int j = 0; j < EngineSpecs.childCount; j++) {
					EngineSpecs.GetChild(j).GetChild(0).gameObject.SetActive(false);
					FuelSpecs.GetChild(j).GetChild(0).gameObject.SetActive(false);
				}
					
				for (int j = 0; j < vehicleIndex + 2; j++) {
					EngineSpecs.GetChild(j).GetChild(0).gameObject.SetActive(true);
					FuelSpecs.GetChild(j).GetChild(0).gameObject.SetActive(true);
				}

				ActiveVehicle (vehicleIndex);
			}
		}
	}

	public void Pre(){
		GetComponent<AudioSource> ().Play ();
		if (Vehicles.activeSelf) {
			if (!Luggage.activeSelf) {
				if (vehicleIndex == 0) {
					vehicleIndex = vehicles.Length - 1;
				} else {
					vehicleIndex = vehicleIndex - 1;
				}
					
				for (int j = 0; j < EngineSpecs.childCount; j++) {
					EngineSpecs.GetChild(j).GetChild(0).gameObject.SetActive(false);
					FuelSpecs.GetChild(j).GetChild(0).gameObject.SetActive(false);
				}
					
				for (int j = 0; j < vehicleIndex + 2; j++) {
					EngineSpecs.GetChild(j).GetChild(0).gameObject.SetActive(true);
					FuelSpecs.GetChild(j).GetChild(0).gameObject.SetActive(true);
				}
					
				ActiveVehicle (vehicleIndex);
			}
		}
	}

	public void Unlock(){
		GetComponent<AudioSource> ().Play ();
		if (Vehicles.activeSelf) {
			if (!Luggage.activeSelf) {
				// Buys only if the saved earnings cover the price; otherwise the vehicle panel is
				// swapped for the cash dialog, and Ok swaps it back.
				if (PlayerPrefs.GetInt ("Earning") >= activeVehiclePrice) {
					PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt ("Earning") - activeVehiclePrice);
					PlayerPrefs.SetInt ("Vehicle" + vehicleIndex, 1);
				} else {
					cashDialog.SetActive (true);
					Vehicles.SetActive (false);
				}
			}
		}
	}

	public void Ok(){
		GetComponent<AudioSource> ().Play ();
		cashDialog.SetActive (false);
		Vehicles.SetActive (true);
	}

	public void PlayNow(){
		GetComponent<AudioSource> ().Play();
		GameConstants.truckToActive = vehicleIndex;
		GameConstants.luggageToActive = luggageIndex;
		// Disables selecting and browsing during the two-second delay in dia_Next, so the chosen
		// vehicle cannot change before the scene loads.
		select.interactable = false;
		left.interactable = false;
		right.interactable = false;
		StartCoroutine (dia_Next());
			
	}

	public void Back(){
		GetComponent<AudioSource> ().Play ();
		// At most one branch runs: dia_Back hides Vehicles before its first wait, so the second
		// check then fails.
		if (Vehicles.activeSelf) {
			if (!Luggage.activeSelf) {
				StartCoroutine (dia_Back ());
			}
		}
		if (Vehicles.activeSelf) {
			if (Luggage.activeSelf) {
				StartCoroutine (dia_LuggageBack ());
			}
		}
	}

	public void Select(){
		Vehicles.SetActive (false);
		Luggage.SetActive (false);
		GameConstants.truckToActive = vehicleIndex;
		GameConstants.luggageToActive = luggageIndex;
		Loading.SetActive (true);
		// Loads at once, unlike PlayNow, which waits two seconds in dia_Next first.
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex+1);
	}

	void ActiveVehicle(int j){
		for (int i = 0; i < vehicles.Length; i++) {
			vehicles [i].gameObject.SetActive (false);
			if (i == j) {
				vehicles [i].gameObject.SetActive (true);
			}
		}
	}

	void ActiveLuggage(int k){
		for (int i = 0; i < luggage.Length; i++) {
			luggage [i].gameObject.SetActive (false);
			if (i == k) {
				luggage [i].gameObject.SetActive (true);
			}
		}
	}

	IEnumerator dia_Select(){
		Loading.SetActive (true);
		yield return new WaitForSeconds (1);
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex+1);
	}

	IEnumerator dia_Back(){
		Vehicles.SetActive (false);
		Loading.SetActive (true);
		yield return new WaitForSeconds (1);
		SceneManager.LoadScene ("LS");
	}

	/// <summary>
	/// After a 0.5 second pause, shows the luggage for the current level for 1.5 seconds, then
	/// loads the next scene.
	/// </summary>
	IEnumerator dia_Next(){
		yield return new WaitForSeconds (0.5f);
		Luggage.SetActive (true);
		luggageIndex = GameConstants.levelToLoad;
		ActiveLuggage (luggageIndex);
		yield return new WaitForSeconds (1.5f);
		Vehicles.SetActive (false);
		Luggage.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex+1);
	}

	IEnumerator dia_LuggageBack(){
		Luggage.SetActive (false);
		select.gameObject.SetActive (false);
		left.interactable = false;
		right.interactable = false;
		// Keeps the arrow buttons disabled for a quarter second after leaving the luggage view.
		yield return new WaitForSeconds (0.25f);
		left.interactable = true;
		right.interactable = true;
	}

	public void Chart(){
		GetComponent<AudioSource> ().Play ();
		Garage.gameObject.SetActive (false);
		All3DObject.SetActive (false);
		HSUI.SetActive (true);
		TSUI.SetActive (false);
		// Hands control to the HouseManager component on this same object once the garage and 3D
		// objects are hidden.
		GetComponent<HouseManager> ().enabled = true;
	}

	IEnumerator dia_hand(){
		yield return new WaitForSeconds (1);
		hand.gameObject.SetActive (true);
		yield return new WaitForSeconds (4);
		hand.gameObject.SetActive (false);
	}


}
