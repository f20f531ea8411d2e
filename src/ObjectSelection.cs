/*
 * Drives the character selection screen. The next and previous buttons step index through
 * character, show only that model, store it with Data.SetPlayer and move the menu camera to the
 * matching camePosList entry. Characters up to Data's purchased count can be selected; later ones
 * show a price and a buy button that spends coins and raises the count by one. SelectBtn starts a
 * loading bar, and Update fills it until it loads the GamePlay scene. On enable, a saved counter
 * shows the unlock-all panel on the first visit and on every third visit after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class ObjectSelection : MonoBehaviour
{
    public GameObject[] character;
    public int[] price;
    int index;
    public GameObject BtnNext;
    public GameObject BtnPrevious;
    public GameObject errorPannel;
    public GameObject buyButton;
    public GameObject pricePannel;
    public GameObject selectButton;
    public GameObject loadingPannel;
    public Image loadingbar;
    public Text totalCoins;
    public Text priceText;
    SoundManger soundManager;
    int t_Coins;
    public Transform[] camePosList;
    public MainMenuCamera mainMenuCamera;
    MyIAPManager inAppScript;
    public bool next;
    public bool prev;
    public GameObject AllCharacter;
    /// <summary>
    /// Mirrors the saved "Pcounter" preference.
    /// </summary>
    public int allCharacterCounter = 1;
    public Text BuyText;
    public Text UnlockCharacterText;
    bool isLoading;
    public GameObject UnloackAllbutton;
    private void OnEnable()
    {
        print(Data.Instance.GetPurchasedPlayer());
        // The counter is skipped once the unlockall preference is 1 or the purchased count is 2.
        if (PlayerPrefs.GetInt("unlockall") != 1 && Data.Instance.GetPurchasedPlayer() != 2)
        {
            // The default of 5 means the first visit shows the panel and stores 1; visits then
            // store 2 and 3, and the next one shows it again.
            if (PlayerPrefs.GetInt("Pcounter", 5) >= 3)
            {
                allCharacterCounter = 1;
                PlayerPrefs.SetInt("Pcounter", allCharacterCounter);
                AllCharacter.SetActive(true);
            }
            else
            {
                // Counts on from the saved value, which lasts across loads.
                allCharacterCounter = PlayerPrefs.GetInt("Pcounter") + 1;
                PlayerPrefs.SetInt("Pcounter", allCharacterCounter);
                AllCharacter.SetActive(false);
            }
        }

        // Only the first model is visible on enable, which matches index 0 set by ResetCameraPos.
        for (int i = 0; i <= character.Length - 1; i++)
        {
            if (i == 0)
            {
                character[0].SetActive(true);
            }
            else
            {
                character[i].SetActive(false);
            }
        }
    }

    public void LocalizedPriceSetting()
    {

    }

    // Use this for initialization
    void Start()
    {
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
        Data.Instance.SetPlayer(0);
        t_Coins = Data.Instance.GetCoins();
        totalCoins.text = Data.Instance.GetCoins() + string.Empty;
        soundManager = FindObjectOfType<SoundManger>();
        mainMenuCamera.target = camePosList[0];
    }

    public void ResetCameraPos()
    {
        mainMenuCamera.target = camePosList[0];
        Data.Instance.SetPlayer(0);
        t_Coins = Data.Instance.GetCoins();
        totalCoins.text = Data.Instance.GetCoins() + string.Empty;
        buyButton.SetActive(false);
        pricePannel.SetActive(false);
        selectButton.SetActive(true);
        index = 0;
        print(Data.Instance.GetPlayer());
        print(Data.Instance.GetPurchasedPlayer());

    }
    public void nextButton()
    {
        // At the last character the step is undone and the method returns, so nothing changes and
        // no click sound plays.
        index++;
        if (index > character.Length - 1)
        {
            index = character.Length - 1;
            return;
        }
        mainMenuCamera.target = camePosList[index];

        for (int i = 0; i <= character.Length - 1; i++)
        {
            character[i].SetActive(false);
        }

        character[index].SetActive(true);
        Data.Instance.SetPlayer(index);
        // Example: with a purchased count of 1, indexes 0 and 1 show Select, and index 2 shows
        // price[2] with Buy.
        if (index <= Data.Instance.GetPurchasedPlayer())
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
            selectButton.SetActive(true);
        }
        else
        {
            buyButton.SetActive(true);
            pricePannel.SetActive(true);
            selectButton.SetActive(false);
            // price needs an entry for every character index.
            priceText.text = price[index] + string.Empty;
        }
        next = true;
        soundManager.BtnClickSound();
    }

    public void PreviousButton()
    {
        index--;
        if (index < 0)
        {
            index = 0;
            return;
        }

        mainMenuCamera.target = camePosList[index];

        for (int i = 0; i <= character.Length - 1; i++)
        {
            character[i].SetActive(false);
        }

        character[index].SetActive(true);
        Data.Instance.SetPlayer(index);
        print(Data.Instance.GetPlayer() + "PlayerIndex");
        if (index <= Data.Instance.GetPurchasedPlayer())
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
            selectButton.SetActive(true);
        }
        else
        {
            buyButton.SetActive(true);
            pricePannel.SetActive(true);
            selectButton.SetActive(false);
            priceText.text = price[index] + string.Empty;
        }
        // Both buttons set next, and from then on Update eases the camera every frame.
        next = true;
        soundManager.BtnClickSound();
    }

    public void Buy()
    {
        // Example: price 500 needs at least 500 coins.
        if (price[index] > Data.Instance.GetCoins())
        {
            errorPannel.SetActive(true);
        }
        else
        {
            // Unlocking goes by count: each purchase raises the highest selectable index by one,
            // whichever character is shown.
            int v_player = Data.Instance.GetPurchasedPlayer();
            v_player += 1;
            Data.Instance.SetPurchasedPlayer(v_player);
            int v_Coins = Data.Instance.GetCoins();
            v_Coins -= price[index];
            Data.Instance.SetCoins(v_Coins);
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
            selectButton.SetActive(true);
        }
        soundManager.BtnClickSound();
    }
    // Update is called once per frame
    void Update()
    {
        // A purchased count of 3 hides the unlock-all button.
        if (Data.Instance.GetPurchasedPlayer() == 3)
        {
            UnloackAllbutton.SetActive(false);
        }

        if (index == character.Length - 1)
        {
            BtnNext.SetActive(false);
        }
        else
        {
            BtnNext.SetActive(true);
        }

        if (index == 0)
        {
            BtnPrevious.SetActive(false);
        }
        else
        {
            BtnPrevious.SetActive(true);
        }

        totalCoins.text = Data.Instance.GetCoins() + string.Empty;
        if (isLoading)
        {
            loadingbar.fillAmount += 0.01f;
        }

        // Checked every frame; starting from 0, the bar reaches 0.9 after 90 frames and the
        // GamePlay scene loads.
        if (loadingbar.fillAmount >= 0.9f)
        {
            isLoading = false;
            Application.LoadLevel("GamePlay");
        }

        if (next)
        {
            // Rate 5 * deltaTime eases the camera toward the same spot that the buttons also gave
            // to MainMenuCamera as its target, so both move it.
            mainMenuCamera.transform.position = Vector3.Lerp(mainMenuCamera.transform.position, camePosList[index].transform.position, Time.deltaTime * 5);
            mainMenuCamera.transform.rotation = Quaternion.Lerp(mainMenuCamera.transform.rotation, camePosList[index].transform.rotation, Time.deltaTime * 5);
        }
    }

    public void CancelBtn()
    {
        errorPannel.SetActive(false);
        soundManager.BtnClickSound();
    }

    public void WatchVideo()
    {

    }
    public void SelectBtn()
    {
        loadingPannel.SetActive(true);
        soundManager.BtnClickSound();
        isLoading = true;
    }

    public void BtnWatchVideo()
    {
        ShowRewardedAd();
        errorPannel.SetActive(false);
        // watchVideo is set to 5 whether or not an ad actually plays.
        GlobalConstant.watchVideo = 5;
    }

    #region ShowRewardedAd

    /// <summary>
    /// Tries three ad sources in order and shows only the first one that is ready; if none is
    /// ready, nothing happens. Only the first source reports back through HandleShowResult; the
    /// third mutes audio and sets its reward and showing flags.
    /// </summary>
    public void ShowRewardedAd()
    {     
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            AudioListener.volume = 0;
        }
    }
    #endregion

    #region RewardedVideoAdsUnity UnityAds
    /// <summary>
    /// Only a finished ad gives the reward, through InAppsData.RewardedAdWatched; a skipped or
    /// failed ad only logs.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                InAppsData.RewardedAdWatched();
                Debug.Log("The ad was successfully shown.");                
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    #endregion
    /// <summary>
    /// Asks for the same product as the menu's BtnUnlockAll case.
    /// </summary>
    public void UnlockAll()
    {
        inAppScript.BuyProductID(MyIAPManager.purchaseIDController[5].purchaseID, 0);//Unlock all
    }
}
