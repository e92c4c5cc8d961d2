/*
 * Runs a house-building screen where the player spends saved earnings to unlock twelve house
 * parts, each remembered as a PlayerPrefs flag named "House" plus its index. Purchase checks a
 * per-part "Levels" requirement, reads the price from the part's button label, deducts it from
 * "Earning", sets the flag and calls UpdateUI to restyle bought buttons. ViewHouse switches to the
 * house view and enables the matching children of Home, while CancelClick switches back. The
 * remaining methods play ads, grant a 500 bonus, and move to the previous or next scene after a
 * two-second loading screen.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class House : MonoBehaviour {
	/// <summary>
	/// Assigned in Start rather than Awake, so it stays unassigned until this object's Start has
	/// run.
	/// </summary>
	public static House instance;
	[Header("Building House")]
	public Transform Home;
	/// <summary>
	/// Indexed by part number 0 to 11, matching the "House" flags; child 0 holds the price Text,
	/// and children 1 and 2 are swapped once the part is bought.
	/// </summary>
	public GameObject[] AllButtons;
	public Image purchasePanel;
	public Text purchaseText;
	public Transform H_Envo;
	public GameObject HSUI;
	public Button Cancel,View;
	public Text TotalEarning;
	public Image storyTeller;
	public Text story;
	public Image hand;
	public Image Loading;
	public Image noAdsPanel;
	/// <summary>
	/// Any exception from removing the top banner is swallowed, so an ad SDK failure cannot stop
	/// the scene from loading.
	/// </summary>
	void Awake()
    {
    	try
        {
        StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
        }catch{}
    }
	void Start()
	{
		// Resets timeScale so the WaitForSeconds delays in the coroutines below run even if a
		// previous scene paused time.
		Time.timeScale = 1f;
		// A "Sound" value of 1 gives full volume and 0 mutes; any other value leaves the volume as
		// it was, and an unset key reads as 0, so it mutes.
		if (PlayerPrefs.GetInt("Sound") == 1) 
		{
			AudioListener.volume = 1f;
		}
		if (PlayerPrefs.GetInt("Sound") == 0) 
		{
			AudioListener.volume = 0f;
		}
		// An unset "HandCycle" key reads as 0, so the intro story shows until something else
		// stores a nonzero value.
		if(PlayerPrefs.GetInt("HandCycle") == 0)
		StartCoroutine(dia_Story());
		instance = this;
		TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
		UpdateUI();
	}
	/// <summary>
	/// Called with a button's part index. Each branch requires "Levels" to be above a threshold;
	/// for example, part 6 needs Levels &gt; 7, so 8 or more. It then charges the price shown on
	/// the button. With Earning 1200 and a label of 500, Earning becomes 700 and the flag is set;
	/// with Earning 400, the "not enough cash" panel shows and nothing is stored. If the level
	/// check fails, the panel lists the materials to transport instead.
	/// </summary>
	public void Purchase(int i)
	{
		GetComponent<AudioSource>().Play ();
		if(i==0)
		{		
			if(PlayerPrefs.GetInt("Levels")>2)
			{
			// The price is parsed from the button's visible label, so whatever number the label
			// shows is exactly what gets charged.
			int cost = System.Convert.ToInt32(AllButtons [i].transform.GetChild (0).GetComponent<Text> ().text);
			if(PlayerPrefs.GetInt("Earning")>=cost)
			{
				// The deduction is written before the flag, and both go only to PlayerPrefs, so
				// the label and buttons are refreshed by hand right after.
				PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") - cost);
			TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
			PlayerPrefs.SetInt("House"+i,1);
			UpdateUI();
			}
			else
			{
			purchasePanel.gameObject.SetActive(true);
			purchaseText.text = "You Don't Have\nEnough Cash To\nMake This Purchase !!";
			}
		}
		else
		{
				purchasePanel.gameObject.SetActive(true);
				purchaseText.text = "Please Transport\nSand, Gravel and Cement\nTo Make Floor.";
		}
		}
		if(i==1)
		{		
			if(PlayerPrefs.GetInt("Levels")>3)
			{
			int cost = System.Convert.ToInt32(AllButtons [i].transform.GetChild (0).GetComponent<Text> ().text);
			if(PlayerPrefs.GetInt("Earning")>=cost)
			{
				PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") - cost);
				TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
			PlayerPrefs.SetInt("House"+i,1);
			UpdateUI();
			}
			else
			{
			purchasePanel.gameObject.SetActive(true);
			purchaseText.text = "You Don't Have\nEnough Cash To\nMake This Purchase !!";
			}
		}
		else
		{

		purchasePanel.gameObject.SetActive(true);
		purchaseText.text = "Please Transport\nSand, Gravel\nCement and Bricks\nTo Construct Boundry.";
		}
		}
		// Parts 2 through 5 share one level requirement and one wall message.
		if(i>1 && i<6)
		{
			if(PlayerPrefs.GetInt("Levels")>3)
			{
			int cost = System.Convert.ToInt32(AllButtons [i].transform.GetChild (0).GetComponent<Text> ().text);
			if(PlayerPrefs.GetInt("Earning")>=cost)
			{
				PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") - cost);
				TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
				PlayerPrefs.SetInt("House"+i,1);
				UpdateUI();
			}
			else
			{
			purchasePanel.gameObject.SetActive(true);
			purchaseText.text = "You Don't Have\nEnough Cash To\nMake This Purchase !!";
			}
		}
		else
		{
				purchasePanel.gameObject.SetActive(true);
				purchaseText.text = "Please Transport\nSand, Gravel\nCement and Bricks\nTo Construct Wall.";
		}
		}
		if(i==6)
		{		
			if(PlayerPrefs.GetInt("Levels")>7)
			{
			int cost = System.Convert.ToInt32(AllButtons [i].transform.GetChild (0).GetComponent<Text> ().text);
			if(PlayerPrefs.GetInt("Earning")>=cost)
			{
				PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") - cost);
				TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
			PlayerPrefs.SetInt("House"+i,1);
			UpdateUI();
			}
			else
			{
			purchasePanel.gameObject.SetActive(true);
			purchaseText.text = "You Don't Have\nEnough Cash To\nMake This Purchase !!";
			}
		}
		else
		{
				purchasePanel.gameObject.SetActive(true);
				purchaseText.text = "Please Transport\nSand, Gravel, Cement\nBricks, Iron and Carrier\nTo Construct Roof.";
		}
		}		
		if(i==7)
		{		
			// Part 7 uses the same level threshold as parts 1 to 5, although it is checked in its
			// own branch.
			if(PlayerPrefs.GetInt("Levels")>3)
			{
			int cost = System.Convert.ToInt32(AllButtons [i].transform.GetChild (0).GetComponent<Text> ().text);
			if(PlayerPrefs.GetInt("Earning")>=cost)
			{
				PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") - cost);
				TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
			PlayerPrefs.SetInt("House"+i,1);
			UpdateUI();
			}
			else
			{
				purchasePanel.gameObject.SetActive(true);
			purchaseText.text = "You Don't Have\nEnough Cash To\nMake This Purchase !!";
			}
		}
		else
		{
				purchasePanel.gameObject.SetActive(true);
				purchaseText.text = "Please Transport\nSand, Gravel\nCement and Bricks\nTo Construct Stairs.";
		}
		}
		if(i==8)
		{		
			if(PlayerPrefs.GetInt("Levels")>8)
			{
			int cost = System.Convert.ToInt32(AllButtons [i].transform.GetChild (0).GetComponent<Text> ().text);
			if(PlayerPrefs.GetInt("Earning")>=cost)
			{
				PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") - cost);
				TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
			PlayerPrefs.SetInt("House"+i,1);
			UpdateUI();
			}
			else
			{
			purchasePanel.gameObject.SetActive(true);
			purchaseText.text = "You Don't Have\nEnough Cash To\nMake This Purchase !!";
			}
		}
		else
		{

		purchasePanel.gameObject.SetActive(true);
		purchaseText.text = "Please Transport\nIron and Timbers\nTo Construct Windows.";
		}
		}
		if(i==9)
		{		
			if(PlayerPrefs.GetInt("Levels")>8)
			{
			int cost = System.Convert.ToInt32(AllButtons [i].transform.GetChild (0).GetComponent<Text> ().text);
			if(PlayerPrefs.GetInt("Earning")>=cost)
			{
				PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") - cost);
				TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
			PlayerPrefs.SetInt("House"+i,1);
			UpdateUI();
			}
			else
			{
			purchasePanel.gameObject.SetActive(true);
			purchaseText.text = "You Don't Have\nEnough Cash To\nMake This Purchase !!";
			}
		}
		else
		{
				purchasePanel.gameObject.SetActive(true);
				purchaseText.text = "Please Transport\nIron and Timbers\nTo Construct Door.";
		}
		}
		if(i==10)
		{		
			if(PlayerPrefs.GetInt("Levels")>6)
			{
			int cost = System.Convert.ToInt32(AllButtons [i].transform.GetChild (0).GetComponent<Text> ().text);
			if(PlayerPrefs.GetInt("Earning")>=cost)
			{
				PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") - cost);
				TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
			PlayerPrefs.SetInt("House"+i,1);
			UpdateUI();
			}
			else
			{
				purchasePanel.gameObject.SetActive(true);
			purchaseText.text = "You Don't Have\nEnough Cash To\nMake This Purchase !!";
			}
			}
		else
		{
				purchasePanel.gameObject.SetActive(true);
				purchaseText.text = "Please Transport Iron\nTo Construct Gate.";
		}
		}
		if(i==11)
		{		
			if(PlayerPrefs.GetInt("Levels")>8)
			{
			int cost = System.Convert.ToInt32(AllButtons [i].transform.GetChild (0).GetComponent<Text> ().text);
			if(PlayerPrefs.GetInt("Earning")>=cost)
			{
				PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") - cost);
				TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
			PlayerPrefs.SetInt("House"+i,1);
			UpdateUI();
			}
			else
			{
				purchasePanel.gameObject.SetActive(true);
			purchaseText.text = "You Don't Have\nEnough Cash To\nMake This Purchase !!";
			}
		}
		else
		{
				purchasePanel.gameObject.SetActive(true);
				purchaseText.text = "Please Transport Timbers\nTo Construct Hut.";
		}
		}
	}
	/// <summary>
	/// Only activates children and never hides them, so a part stays visible once shown. Home's
	/// child order must match the part indices 0 to 11.
	/// </summary>
	void updateHouse()
	{
		for(int i=0;i<12;i++)
		{
			if (PlayerPrefs.GetInt("House"+i) == 1) 
			{
				Home.GetChild(i).gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Any bought part makes View interactable. Each bought button has its price text cleared and
	/// child 1 replaced by child 2. Unbought buttons are left untouched, so this never relocks a
	/// button.
	/// </summary>
	public void UpdateUI()
	{
		for(int i=0;i<12;i++)
		{
			if (PlayerPrefs.GetInt("House"+i) == 1) 
			{
				View.interactable = true;
				AllButtons[i].transform.GetChild (0).GetComponent<Text> ().text = string.Empty;
				AllButtons[i].transform.GetChild (1).gameObject.SetActive(false);
				AllButtons[i].transform.GetChild (2).gameObject.SetActive(true);
			}
		}
		
	}
	/// <summary>
	/// Refreshes the house model before showing it, so parts bought since the last view appear.
	/// </summary>
	public void ViewHouse()
	{
		GetComponent<AudioSource>().Play();
		updateHouse();
		// The hint hand, like the story, appears only while "HandCycle" is 0.
		if(PlayerPrefs.GetInt("HandCycle") == 0)
		StartCoroutine(dia_hand());
		H_Envo.gameObject.SetActive(true);
		HSUI.SetActive(false);
		Cancel.gameObject.SetActive(true);
	}
	public void FreeCoins()
	{
		
	}
	public void show_RewardedVideo()
	{
		GetComponent<AudioSource>().Play();
		AdsManager.instance.RewardedVideo();
		
	}
	/// <summary>
	/// Adds a flat 500 to Earning; for example, 700 becomes 1200. It updates only the total label,
	/// not the purchase buttons.
	/// </summary>
	public void GiveRewardLevel()
	{
		PlayerPrefs.SetInt("Earning",PlayerPrefs.GetInt("Earning") + 500);
		TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
	}
	public void noAdsCancel()
	{
		GetComponent<AudioSource>().Play();
		noAdsPanel.gameObject.SetActive(false);
	}
	/// <summary>
	/// Reverses ViewHouse: the menu UI returns and the house environment and Cancel button are
	/// hidden.
	/// </summary>
	public void CancelClick()
	{
		GetComponent<AudioSource>().Play();
		HSUI.SetActive(true);
		H_Envo.gameObject.SetActive(false);
		Cancel.gameObject.SetActive(false);
	}
	public void HS_Back()
	{
		StartCoroutine(dia_Back());
	}
	/// <summary>
	/// Shows the loading image and requests an ad, then waits two seconds before loading the scene
	/// one build index lower. This relies on the previous screen directly preceding this one in the
	/// build order.
	/// </summary>
	IEnumerator dia_Back()
	{
		GetComponent<AudioSource>().Play();
		Loading.gameObject.SetActive(true);
		AdsManager.instance.ShowAd();
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex - 1);
	}
	public void Ok() 
	{
		GetComponent<AudioSource>().Play();
		purchasePanel.gameObject.SetActive(false);
	}
	public void Next()
	{
		StartCoroutine(dia_Next());
	}
	/// <summary>
	/// The hand hint is visible from one second to four seconds after the view opens.
	/// </summary>
	IEnumerator dia_hand()
	{
		yield return new WaitForSeconds(1f);
		hand.gameObject.SetActive(true);
		yield return new WaitForSeconds(3f);
		hand.gameObject.SetActive(false);
	}
	/// <summary>
	/// Mirrors dia_Back but shows no ad and loads the scene one build index higher.
	/// </summary>
	IEnumerator dia_Next()
	{
		GetComponent<AudioSource>().Play();
		Loading.gameObject.SetActive(true);
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + 1);
	}
	/// <summary>
	/// The story panel appears after half a second and hides itself ten seconds later, with no way
	/// to dismiss it early in this code.
	/// </summary>
	IEnumerator dia_Story()
	{
		yield return new WaitForSeconds(0.5f);
		storyTeller.gameObject.SetActive(true);
		story.text = "This Game Is Based On The Story"+
			"  Of\nPoor Homeless Farmer.\nThe Ultimate Goal Of The Game Is To"+
			"\nConstruct A House For\nThe Poor Farmer.";
		yield return new WaitForSeconds(10);
		storyTeller.gameObject.SetActive(false);
	}
}
