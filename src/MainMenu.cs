/*
 * Runs the main menu. Start reads the quality level, finds the sound and purchase managers, keeps
 * the screen awake, starts the menu music and shows the device memory. Update applies the sound
 * slider to the global volume every frame. UI buttons call BtnClick with their own name, and it
 * opens or closes panels, sets the quality level, deletes saved data or starts a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Mainmenu Manager
public class MainMenu : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject settingPannel;
    public Slider soundBar;
    public GameObject loadingScreen;
    public GameObject selectionPannel;
    public GameObject lostDataPannel;
    SoundManger soundManager;
    int qualityLevel;
    public Image loadingbar;
    public ObjectSelection selection;
    MyIAPManager inAppScript;
    public Text systemMemory;

    // Use this for initialization
    void Start()
    {
        qualityLevel = QualitySettings.GetQualityLevel();
        soundManager = FindObjectOfType<SoundManger>();
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
        // The screen does not dim while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        soundManager.MainMenuSound();       
        // SystemInfo.systemMemorySize is reported in megabytes.
        systemMemory.text = SystemInfo.systemMemorySize + string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        qualityLevel = QualitySettings.GetQualityLevel();
        // The listener volume follows the slider every frame, so moving it changes all audio at
        // once.
        AudioListener.volume = soundBar.value;
    }

    /// <summary>
    /// The button name must match a case exactly; any other name does nothing.
    /// </summary>
    public void BtnClick(string name)
    {
        switch (name)
        {
            case "btnPlay":
                // Play first asks whether to drop saved data. btnYes wipes it with DeleteData and
                // opens selection, btnNo only closes the question, and PlayPrevious opens
                // selection with the data kept.
                lostDataPannel.SetActive(true);
                soundManager.BtnClickSound();
                break;

            case "btnSetting":
                mainMenu.SetActive(false);
                settingPannel.SetActive(true);
                soundManager.BtnClickSound();
                break;

            case "LowQuality":
                // The second argument true makes costly changes such as anti-aliasing take effect
                // at once.
                QualitySettings.SetQualityLevel(0, true);
                soundManager.BtnClickSound();
                break;
            case "MidQuality":
                QualitySettings.SetQualityLevel(1, true);
                soundManager.BtnClickSound();
                break;
            case "HighQuality":
                QualitySettings.SetQualityLevel(2, true);
                soundManager.BtnClickSound();
                break;

            case "PlayPrevious":
                selectionPannel.SetActive(true);
                mainMenu.SetActive(false);
                soundManager.BtnClickSound();
                // Puts the selection screen back on the first character and camera spot.
                selection.ResetCameraPos();
                break;

            case "btnYes":
                Data.Instance.DeleteData();
                selectionPannel.SetActive(true);
                mainMenu.SetActive(false);
                selection.ResetCameraPos();
                lostDataPannel.SetActive(false);
                soundManager.BtnClickSound();
                break;

            case "btnNo":
                lostDataPannel.SetActive(false);
                soundManager.BtnClickSound();
                break;

            case "btnBackSetting":
                settingPannel.SetActive(false);
                mainMenu.SetActive(true);
                selectionPannel.SetActive(false);
                soundManager.BtnClickSound();
                break;
            case "RemoveAds":
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[4].purchaseID, 0);//remove ads
                break;
            case "btnRateUs":
                // Builds the store page address from this app's Application.identifier.
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                break;
            case "BtnUnlockAll":
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[5].purchaseID, 0);
                break;
        }
    }
}
