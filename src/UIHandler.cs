/*
 * Drives the in-level HUD. It picks arrow or steering controls from the ControlType pref, shows
 * the level objective, and runs a countdown whose start value comes from GameConstants.Timer for
 * the current level. The countdown runs only while timeCheck is true: ObjOk and Func_Resume set
 * it, while pause, fail and complete clear it, so the timer starts only after the objective panel
 * is dismissed. ObjOk also passes the vehicle and luggage indices that the store screen stored in
 * GameConstants on to Gameplay. Other scripts reach this HUD through the static instance set in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class UIHandler : MonoBehaviour
{
	

	public static UIHandler instance;

	public Button Forward;									//Forward
	public Button Backward;									//Backward
	public GameObject Accel;								//Accelerate
	public GameObject DeAccel;								//DeAccelerate
	public GameObject Steer;								//Steer
	public GameObject Arrows;								//Arrows

	public Text t_timer;									//Timer Text
	private float time;										//Timer
	bool timeCheck;											//Timer Check

	public Image complete;									//LevelCompletePanel
	public Image fail;										//LevelFailedPanel
	public Image pause;										//Game pause Panel
	public Image objective;									//Objective Check Panel
	public Text t_obj;										//Obective check text

	void Awake(){

		// Any exception from adding the banner is swallowed, so the HUD still starts without it.
		try{
			StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC,StartApp.StartAppWrapper.BannerPosition.TOP);
		}catch{

		}
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt("Sound")==0) {
			AudioListener.volume = 0;
		}
		if (PlayerPrefs.GetInt("Sound")==1) {
			AudioListener.volume = 1;
		}
		
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		Accel.SetActive(true);
		Forward.gameObject.SetActive (true);

		// Values other than 0 and 1 leave both control sets as they were in the scene.
		if(PlayerPrefs.GetInt("ControlType") == 0){

			Arrows.SetActive(true);
			Steer.SetActive(false);

		}else if(PlayerPrefs.GetInt("ControlType") == 1){

			Steer.SetActive(true);
			Arrows.SetActive(false);

		}

		time = GameConstants.Timer[GameConstants.levelToLoad];
		objective.gameObject.SetActive (true);
		t_obj.text = GameConstants.LevelObj [GameConstants.levelToLoad];
		timeCheck = false;


	}


	// Update is called once per frame
	void Update ()
	{
		if (timeCheck) {
			// timeCheck is cleared before Func_Fail is called, so the fail coroutine starts only
			// once.
			if (time <= 0) {
				timeCheck = false;
				Func_Fail ();
			} else {
				time -= Time.deltaTime;
				t_timer.text = TimeFormat (time);
			}
		}

	}

	public void ForwardClick ()
	{
		Backward.gameObject.SetActive (true);
		DeAccel.SetActive (true);
		Forward.gameObject.SetActive (false);
		Accel.SetActive (false);
		// Lights the first two entries of GameController.instance.T_Lights, which must therefore
		// hold at least two.
		for (int i=0; i<2; i++) {
			GameController.instance.T_Lights [i].gameObject.SetActive (true);
		}


	}

	public void BackwardClick ()
	{
		Forward.gameObject.SetActive (true);
		Accel.SetActive (true);
		Backward.gameObject.SetActive (false);
		DeAccel.SetActive (false);
		for (int i=0; i<2; i++) {
			GameController.instance.T_Lights [i].gameObject.SetActive (false);
		}
	}

	string TimeFormat(float time){
		// Drops the fraction first, e.g. 125.7 seconds gives 2 minutes and 5 seconds, shown as
		// 02:05.
		int min = ((int)time) / 60;
		int sec = ((int)time) % 60;
		return string.Format ("{0:00}:{1:00}", min, sec);
	}
		

	public void Func_Fail(){
		StartCoroutine (dia_Fail ());
	}

	public void Func_Complete(){
		//ClimbObjectives
		if (GameConstants.levelToLoad >= PlayerPrefs.GetInt ("Levels")) {
			PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt ("Levels") + 1);
		}
		//EarningsCount
		int earned = GameConstants.rewards [GameConstants.levelToLoad];
		PlayerPrefs.SetInt ("Earning",PlayerPrefs.GetInt ("Earning") + earned);
		StartCoroutine (dia_Complete ());
	}

	public void Func_Pause(){
		pause.gameObject.SetActive (true);
		// With the time scale at 0, WaitForSeconds in any running coroutine also stalls until
		// Func_Resume restores it.
		Time.timeScale = 0;
		AudioListener.volume = 0;
		timeCheck = false;
	}

	public void Func_Resume(){
		pause.gameObject.SetActive (false);
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt("Sound")==0) {
			AudioListener.volume = 0;
		}
		if (PlayerPrefs.GetInt("Sound")==1) {
			AudioListener.volume = 1;
		}
		timeCheck = true;
	}

	//LoadHomeScene
	public void Home(){
		AdsManager.instance.ShowAd();		//SHOWINTERTATIAL
		SceneManager.LoadScene("MM");
	}
	//LoadmapScene
	public void DriveAgain(){
		AdsManager.instance.ShowAd();		//SHOWINTERTATIAL
		SceneManager.LoadScene("LS");
	}

	//LoadHouseScene
	public void ConstructionSite(){
		AdsManager.instance.ShowAd();		//SHOWINTERTATIAL
		SceneManager.LoadScene("House");
	}

	public void ObjOk(){
		objective.gameObject.SetActive (false);
		timeCheck = true;
		Stats.instance.fuelCheck = true;
		Gameplay.instance.LuggageActivator (GameConstants.truckToActive,GameConstants.luggageToActive);
	}

	IEnumerator dia_Fail(){
		timeCheck = false;
		yield return new WaitForSeconds (1);
		AudioListener.volume = 0;
		Time.timeScale = 0;
		fail.gameObject.SetActive (true);
	}

	IEnumerator dia_Complete(){
		// Cleared before the wait, so the countdown cannot reach 0 and trigger a fail after the
		// level is complete.
		timeCheck = false;
		yield return new WaitForSeconds (0.25f);
		AudioListener.volume = 0;
		Time.timeScale = 0;
		complete.gameObject.SetActive (true);
	}

	public void Horn(){
		gameObject.GetComponent<AudioSource> ().Play ();
	}
}
