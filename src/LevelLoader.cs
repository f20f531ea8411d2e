/*
 * Once LoadScene is called, shows a loading panel and fills its bar by 0.01 each frame. At 0.8 it
 * loads the GamePlay scene and marks the first run through Data. The timeline is paused whenever
 * this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    bool isLoading;
    public Image loagingBar;
    public GameObject loadingPannel;
    public UnityEngine.Playables.PlayableDirector timeline;
    public GameObject SkipButton;

    private void OnEnable()
    {
        timeline.Pause();
    }
    public void LoadScene()
    {
        loadingPannel.SetActive(true);
        isLoading = true;
        SkipButton.SetActive(false);
    }
    // Update is called once per frame
    private void Update()
    {
        if (isLoading)
        {
            loagingBar.fillAmount += 0.01f;
            // Example: starting from 0, the bar reaches 0.8 after 80 frames; isLoading is cleared
            // first so the load starts only once.
            if (loagingBar.fillAmount >= 0.8f)
            {
                isLoading = false;
                Application.LoadLevel("GamePlay");
                Data.Instance.SetFirstTimeRun(1);
            }
        }
    }
}
