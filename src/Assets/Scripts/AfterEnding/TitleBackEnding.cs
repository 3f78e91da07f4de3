/*
 * Provides two separate actions: fading out background music, and hiding this object before
 * returning to the title.
 */
using UnityEngine;

public class TitleBackEnding : MonoBehaviour
{
    public void CallFadeOut()
    {
        AudioController.FadeOutBGM();
    }

    public void BackToTitle()
    {
        gameObject.SetActive(false);
        PartSwitcher.BackToTitle();
    }
}
