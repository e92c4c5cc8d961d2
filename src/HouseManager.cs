/*
 * Sells house parts for in-game earnings and lets the player look at the house built so far.
 * Purchase gates each part index behind a minimum "Levels" value, reads the price from that
 * button's label, subtracts it from the saved "Earning" total and saves "House"+index as 1.
 * UpdateUI turns those saved flags into the bought look on the buttons, and updateHouse, run from
 * ViewHouse, shows the matching children of House. ViewHouse and CancelClick switch cameras,
 * skybox and UI between the shop and the house view. All progress lives in PlayerPrefs, so it
 * survives reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HouseManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so anything reading it before this component's first Start sees null.
    /// </summary>
    public static HouseManager instance;

    [Header("Building House")]
    public Transform House;
    /// <summary>
    /// Index i lines up with House child i and the "House"+i key. Each button's child 0/child 0
    /// holds a Text with the price, and children 1 and 2 are swapped once bought.
    /// </summary>
    public GameObject[] AllButtons;
    public Image purchasePanel;
    public Text purchaseText;
    /// <summary>
    /// T_Cam is on in the shop and H_Cam in the house view. ViewHouse and CancelClick always set
    /// them to opposite states.
    /// </summary>
    public Camera T_Cam, H_Cam;
    public Transform T_Garage,H_Envo;
    public GameObject TSUI,HSUI;
    public Button Cancel,View;

    /// <summary>
    /// skybox is applied while viewing the house, and defaulSky is put back on cancel.
    /// </summary>
    public Material skybox,defaulSky;
    public GameObject All3DObjects;
    public Text TotalEarning;
  
    public Image hand;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save shows 0.
        TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
        // Restores the bought look of parts saved in earlier sessions.
        UpdateUI();
    }

    public void Purchase(int i)
    {
        // The click sound plays on every call, including refusals and indices outside 0–11, which
        // otherwise do nothing.
        GetComponent<AudioSource>().Play();
        // Every branch has the same shape and differs only in its level threshold and hint text.
        // Index 0 needs Levels ≥ 2. Indices 1–5 and 7 need 3, indices 6 and 10 need 6, and indices
        // 8, 9 and 11 need 8. Example: i=4, Levels=3, label "500", Earning 800 leaves Earning at
        // 300 and sets House4 to 1.
        if (i == 0)
        {
            if (PlayerPrefs.GetInt("Levels") >= 2)
            {
                // The price is parsed from the visible label text, so the label must hold a plain
                // integer for Convert.ToInt32 to succeed.
                int cost = System.Convert.ToInt32(AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
                // A price equal to the balance is accepted and leaves 0.
                if (PlayerPrefs.GetInt("Earning") >= cost)
                {
                    PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - cost);
                    TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
                    // The saved flag is what UpdateUI and updateHouse read, so this key must use
                    // the same "House"+i form they loop over.
                    PlayerPrefs.SetInt("House" + i, 1);
                    // Refreshes the buttons right away, so the bought state shows without a
                    // reload.
                    UpdateUI();
                }
                else
                {
                    // Refusals reuse one panel and only change its text. Ok hides it again.
                    purchasePanel.gameObject.SetActive(true);
                    purchaseText.text = ("You Don't Have\nEnough Cash To\nMake This Purchase !!");
                }
            }
            else
            {
                // The level check comes before the cost check, so a player below the threshold
                // gets this hint even with enough cash.
                purchasePanel.gameObject.SetActive(true);
                purchaseText.text = ("Please Transport\nSand, Gravel and Cement\nTo Make Floor.");
            }
    
        }

        if (i == 1)
        {
            if (PlayerPrefs.GetInt("Levels") >= 3)
            {
                int cost = System.Convert.ToInt32(AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);

                if (PlayerPrefs.GetInt("Earning") >= cost)
                {
                    PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - cost);
                    TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
                    PlayerPrefs.SetInt("House" + i, 1);
                    UpdateUI();
                }
                else
                {
                    purchasePanel.gameObject.SetActive(true);
                    purchaseText.text = ("You Don't Have\nEnough Cash To\nMake This Purchase !!");
                }
            }
            else
            {
                purchasePanel.gameObject.SetActive(true);
                purchaseText.text = ("Please Transport\nSand, Gravel\nCement and Bricks\nTo Construct Boundry.");
                  
            }
    
        }

        // Indices 2 through 5 share this single branch and its threshold of 3.
        if (i > 1 && i < 6)
        {
            if (PlayerPrefs.GetInt("Levels") >= 3)
            {
                int cost = System.Convert.ToInt32(AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);

                if (PlayerPrefs.GetInt("Earning") >= cost)
                {
                    PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - cost);
                    TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
                    PlayerPrefs.SetInt("House" + i, 1);
                    UpdateUI();
                }
                else
                {
                    purchasePanel.gameObject.SetActive(true);
                    purchaseText.text = ("You Don't Have\nEnough Cash To\nMake This Purchase !!");
                }
            }
            else
            {
                purchasePanel.gameObject.SetActive(true);
                purchaseText.text = ("Please Transport\nSand, Gravel\nCement and Bricks\nTo Construct Wall.");
            }
     

        }

        if (i == 6)
        {
            // The threshold is 6 here, higher than for the walls and boundary.
            if (PlayerPrefs.GetInt("Levels") >= 6)
            {
                int cost = System.Convert.ToInt32(AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);

                if (PlayerPrefs.GetInt("Earning") >= cost)
                {
                    PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - cost);
                    TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
                    PlayerPrefs.SetInt("House" + i, 1);
                    UpdateUI();
                }
                else
                {
                    purchasePanel.gameObject.SetActive(true);
                    purchaseText.text = ("You Don't Have\nEnough Cash To\nMake This Purchase !!");
                }
            }
            else
            {
                purchasePanel.gameObject.SetActive(true);
                purchaseText.text = ("Please Transport\nSand, Gravel, Cement\nBricks, Iron and Carrier\nTo Construct Roof.");
            }
          

        }
        if (i == 7)
        {
            if (PlayerPrefs.GetInt("Levels") >= 3)
            {
                int cost = System.Convert.ToInt32(AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);

                if (PlayerPrefs.GetInt("Earning") >= cost)
                {
                    PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - cost);
                    TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
                    PlayerPrefs.SetInt("House" + i, 1);
                    UpdateUI();
                }
                else
                {
                    purchasePanel.gameObject.SetActive(true);
                    purchaseText.text = ("You Don't Have\nEnough Cash To\nMake This Purchase !!");
                }
            }
            else
            {
                purchasePanel.gameObject.SetActive(true);
                purchaseText.text = ("Please Transport\nSand, Gravel\nCement and Bricks\nTo Construct Stairs.");
            }
              
        }
        if (i == 8)
        {
            // Indices 8, 9 and 11 all require Levels ≥ 8.
            if (PlayerPrefs.GetInt("Levels") >= 8)
            {
                int cost = System.Convert.ToInt32(AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
                if (PlayerPrefs.GetInt("Earning") >= cost)
                {
                    PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - cost);
                    TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
                    PlayerPrefs.SetInt("House" + i, 1);
                    UpdateUI();
                }
                else
                {
                    purchasePanel.gameObject.SetActive(true);
                    purchaseText.text = ("You Don't Have\nEnough Cash To\nMake This Purchase !!");
                }
            }
            else
            {
                purchasePanel.gameObject.SetActive(true);
                purchaseText.text = ("Please Transport\nIron and Timbers\nTo Construct Windows.");
            }
                

        }
        if (i == 9)
        {
            if (PlayerPrefs.GetInt("Levels") >= 8)
            {
                int cost = System.Convert.ToInt32(AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);

                if (PlayerPrefs.GetInt("Earning") >= cost)
                {
                    PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - cost);
                    TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
                    PlayerPrefs.SetInt("House" + i, 1);
                    UpdateUI();
                }
                else
                {
                    purchasePanel.gameObject.SetActive(true);
                    purchaseText.text = ("You Don't Have\nEnough Cash To\nMake This Purchase !!");
                }
            }
            else
            {
                purchasePanel.gameObject.SetActive(true);
                purchaseText.text = ("Please Transport\nIron and Timbers\nTo Construct Door.");
            }
           

        }
        if (i == 10)
        {
            if (PlayerPrefs.GetInt("Levels") >= 6)
            {
                int cost = System.Convert.ToInt32(AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);

                if (PlayerPrefs.GetInt("Earning") >= cost)
                {
                    PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - cost);
                    TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
                    PlayerPrefs.SetInt("House" + i, 1);
                    UpdateUI();
                }
                else
                {
                    purchasePanel.gameObject.SetActive(true);
                    purchaseText.text = ("You Don't Have\nEnough Cash To\nMake This Purchase !!");
                }
            }
            else
            {
                purchasePanel.gameObject.SetActive(true);
                purchaseText.text = ("Please Transport Iron\nTo Construct Gate.");
            }
                

        }
        if (i == 11)
        {
            if (PlayerPrefs.GetInt("Levels") >= 8)
            {
                int cost = System.Convert.ToInt32(AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);

                if (PlayerPrefs.GetInt("Earning") >= cost)
                {
                    PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - cost);
                    TotalEarning.text = PlayerPrefs.GetInt("Earning").ToString();
                    PlayerPrefs.SetInt("House" + i, 1);
                    UpdateUI();
                }
                else
                {
                    purchasePanel.gameObject.SetActive(true);
                    purchaseText.text = ("You Don't Have\nEnough Cash To\nMake This Purchase !!");
                }
            }
            else
            {
                purchasePanel.gameObject.SetActive(true);
                purchaseText.text = ("Please Transport Timbers\nTo Construct Hut.");
            }
        }

    }

    void updateHouse()
    {
        // Walks a fixed 12 indices, so House needs at least 12 children in the same order as
        // AllButtons. Parts are only ever switched on here, never off.
        for (int i = 0; i < 12; i++)
        {
            if (PlayerPrefs.GetInt("House" + i) == 1)
            {
                House.GetChild(i).gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Bought buttons get their price label emptied, child 1 hidden and child 2 shown. Buttons not
    /// bought are left as they are.
    /// </summary>
    public void UpdateUI()
    {
        for (int i = 0; i < 12; i++)
        {
            if (PlayerPrefs.GetInt("House" + i) == 1)
            {
                // View becomes usable as soon as any single part has been bought.
                View.interactable = true;
                AllButtons[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "";
                AllButtons[i].transform.GetChild(1).gameObject.SetActive( false);
                AllButtons[i].transform.GetChild(2).gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Enters the house view. Bought parts are activated first, then the hint, skybox, environment,
    /// UI and cameras are switched.
    /// </summary>
    public void ViewHouse()
    {
        GetComponent<AudioSource>().Play();
        updateHouse();
        // The hand hint runs whenever "HandCycle" reads 0, which includes when the key was never
        // set.
        if(PlayerPrefs.GetInt("HandCycle")==0)
        StartCoroutine(dia_hand());

        RenderSettings.skybox = skybox;
     
       // H_Envo stays active until CancelClick turns it off again.
       H_Envo.gameObject.SetActive(true);

        HSUI.SetActive(false);
        Cancel.gameObject.SetActive(true);
        H_Cam.gameObject.SetActive(true);
        T_Cam.gameObject.SetActive(false);

    }
    /// <summary>
    /// Undoes ViewHouse's camera, skybox, UI and environment changes. The house children activated
    /// by updateHouse stay active.
    /// </summary>
    public void CancelClick()
    {
        GetComponent<AudioSource>().Play();
        T_Cam.gameObject.SetActive(true);
        H_Cam.gameObject.SetActive(false);
        RenderSettings.skybox = defaulSky;
        HSUI.SetActive(true);
        H_Envo.gameObject.SetActive(false);

        Cancel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns to the other screen by showing its objects, UI and T_Garage, then disables the
    /// HouseManager on this GameObject.
    /// </summary>
    public void HS_Back()
    {
        GetComponent<AudioSource>().Play();
        All3DObjects.SetActive(true);
        TSUI.SetActive(true);
        HSUI.SetActive(false);
        T_Garage.gameObject.SetActive(true);
        // Disabling the component stops its Unity callbacks, but its public methods can still be
        // called directly.
        GetComponent<HouseManager>().enabled = false;
    }
    /// <summary>
    /// Closes the message panel opened by a refused Purchase.
    /// </summary>
    public void Ok()
    {
        GetComponent<AudioSource>().Play();
        purchasePanel.gameObject.SetActive(false);
    }




    /// <summary>
    /// Shows the hand 1 second after ViewHouse and hides it 3 seconds later, about 4 seconds in
    /// all, measured in scaled game time.
    /// </summary>
    IEnumerator dia_hand()
    {
        yield return new WaitForSeconds(1f);
        hand.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        hand.gameObject.SetActive(false);
    }

}
