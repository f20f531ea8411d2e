/*
 * Shows a list of guide sentences one at a time in a panel and types each one out a character
 * every 0.01 s while the main controls are hidden. ShowText starts the sentence at index turn.
 * ContinueButton moves turn on, and after the last entry it calls ExitButton, clears
 * GlobalConstant.isguide and sets turn back to 0. skipBtn only raises a flag, which the running
 * PlayText reads at its next character. ExitButton uses a saved counter to show an ads panel on
 * the first exit and then on every third one, unless ads were removed; AdsNo and RemoveAdsSucces
 * close that panel and release the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GuidController : MonoBehaviour
{
    public string[] sentenceList;
    public Text sentence;
    public int turn;
    public GameObject guidPannel;
    public GameObject mainControl;
    public GameObject player;
    public GameObject btnContinue;
    public GameObject btnSkip;
    /// <summary>
    /// Mirrors the saved "adscounter" preference that ExitButton reads and writes.
    /// </summary>
    private int adsCounter;
    public GameObject AdsCounterObj;
    public GameObject ObjectivePanel;
    private MyIAPManager inAppScript;
    /// <summary>
    /// Set by skipBtn; PlayText reads it and resets it, so one press skips one sentence.
    /// </summary>
    private bool isSkip;

    public void OnEnable()
    {
        // Looks the purchase manager up by object name, so an object named MyIAPManager with that
        // component must exist whenever this one is enabled.
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
    }

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public void ShowText()
    {
        guidPannel.SetActive(true);
        mainControl.SetActive(false);
        // sentenceList must already be filled before this call; GuideText assigns it just before
        // calling ShowText.
        StartCoroutine(PlayText(sentenceList[turn]));
    }

    public void ContinueButton()
    {
        btnContinue.SetActive(false);     
        turn++;
        print(turn);
        // Example: with 3 sentences, turn goes from 2 to 3, 3 <= 2 fails, and the guide closes.
        if (turn <= sentenceList.Length - 1)
        {
            StopCoroutine("PlayText");
            sentence.text = string.Empty;
            StartCoroutine(PlayText(sentenceList[turn]));
            btnSkip.SetActive(true);
        }
        else
        {
            ExitButton();
            GlobalConstant.isguide = false;
            // Setting turn back to 0 makes the next trigger point start at its first sentence.
            turn = 0;
        }
    }

    public void skipBtn()
    {
        isSkip = true;
    }

    public void ExitButton()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            // The default of 5 applies when the key is missing, so the first exit ever shows the
            // panel and stores 1. Later exits store 2 and then 3, and the exit after that shows
            // the panel again.
            if (PlayerPrefs.GetInt("adscounter", 5) >= 3)
            {
                adsCounter = 1;
                PlayerPrefs.SetInt("adscounter", adsCounter);
                AdsCounterObj.SetActive(true);
                ObjectivePanel.SetActive(false);
                // The player stays frozen while the panel is up; AdsNo or RemoveAdsSucces make the
                // body non-kinematic again.
                player.GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                // Counts on from the saved value, which lasts across loads.
                adsCounter = PlayerPrefs.GetInt("adscounter") + 1;
                PlayerPrefs.SetInt("adscounter", adsCounter);
                AdsCounterObj.SetActive(false);
                // The guide panel is hidden only in this branch and the ads-removed branch; when
                // the ads panel is shown, guidPannel stays active until a panel button is pressed.
                guidPannel.SetActive(false);
                mainControl.SetActive(true);
                player.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        else
        {
            guidPannel.SetActive(false);
            mainControl.SetActive(true);
            player.GetComponent<Rigidbody>().isKinematic = false;
        }

    }

    public void AdsYes()
    {
        inAppScript.BuyProductID(MyIAPManager.purchaseIDController[4].purchaseID, 0);//remove ads       
    }

    /// <summary>
    /// Takes the same steps as AdsNo: it restores the objective panel, unfreezes the player and
    /// gives back the main controls.
    /// </summary>
    public void RemoveAdsSucces()
    {
        AdsCounterObj.SetActive(false);
        ObjectivePanel.SetActive(true);
        player.GetComponent<Rigidbody>().isKinematic = false;
        guidPannel.SetActive(false);
        mainControl.SetActive(true);
    }

    public void AdsNo()
    {
        AdsCounterObj.SetActive(false);
        ObjectivePanel.SetActive(true);
        player.GetComponent<Rigidbody>().isKinematic = false;
        guidPannel.SetActive(false);
        mainControl.SetActive(true);
    }

    IEnumerator PlayText(string story)
    {
        sentence.text = string.Empty;

        foreach (var c in story)
        {
            // The flag is checked once per character, so a skip takes effect after the current
            // 0.01 s wait ends.
            if (!isSkip)
            {
                sentence.text += c;
                yield return new WaitForSeconds(0.01f);
            }
            else
            {
                isSkip = false;
                // Shows the whole current sentence at once, read again from sentenceList by turn.
                sentence.text = sentenceList[turn];

                btnSkip.SetActive(false);
                btnContinue.SetActive(true);

                break;
            }
        }

        // This runs both after the last character and after the skip break, so the continue button
        // is shown either way.
        btnSkip.SetActive(false);
        btnContinue.SetActive(true);
    }
}
