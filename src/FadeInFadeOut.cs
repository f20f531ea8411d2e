using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Darkens or clears the screen through a full-screen image's alpha over fadeTime seconds.
/// </summary>
public class FadeInFadeOut : MonoBehaviour
{
    public Image fadeImage;
    public float fadeTime = 0.5f;
    float targetAlpha;

    public void FadeIn()
    {
        targetAlpha = 1;
    }

    public void FadeOut()
    {
        targetAlpha = 0;
    }

    void Update()
    {
        Color color = fadeImage.color;
        color.a = Mathf.MoveTowards(color.a, targetAlpha, Time.deltaTime / fadeTime);
        fadeImage.color = color;
    }
}
