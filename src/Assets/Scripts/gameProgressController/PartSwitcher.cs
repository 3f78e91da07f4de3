/*
 * Holds static references to three part roots and their initializers, and controls which one part
 * is active. Initialize runs first to record whether play starts in the convini part, and
 * ActivateFirstPart then turns that part on. Each Switch method turns all parts off, sets
 * SkipButton.inConviniPart and activates one part. The WithFade and Specific variants start a
 * screen effect through CoroutineHandler and wait 1 or 2 seconds before switching. Other code must
 * assign the static fields before any switch is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public static class PartSwitcher
{
    public static GameObject AdventurePart;
    public static GameObject ConviniPart;
    public static GameObject ConviniEndingPart;
    public static AdventurePartInitializer adventurePartInitializer;
    public static ConviniInitializer conviniInitializer;
    public static CommonObjectsInitializer commonObjectsInitializer;
    public static PanelEffector panelEffector;
    public static bool startFromConvini, initializeFinished;

    public static void Initialize(bool skipOpening)
    {
        startFromConvini = skipOpening;
        SkipButton.inConviniPart = startFromConvini;
        initializeFinished = false;
    }

    public static void ActivateFirstPart()
    {
        if(startFromConvini)
            ConviniPart.SetActive(true);
        else
            AdventurePart.SetActive(true);
    }

    /// <summary>
    /// Returns true only on the first call after Initialize, and only when play did not start in
    /// the convini part; every call sets initializeFinished, so later calls return false.
    /// </summary>
    public static bool MustDoAdvInitialize()
    {
        bool firstInitialize = !startFromConvini && !initializeFinished;
        initializeFinished = true;
        return firstInitialize;
    }

    /// <summary>
    /// Every switch clears all three parts first, so only the newly chosen part stays active.
    /// </summary>
    private static void SetOffAllParts()
    {
        AdventurePart.SetActive(false);
        ConviniPart.SetActive(false);
        ConviniEndingPart.SetActive(false);
    }

    public static void SwitchToConviniPart()
    {
        SetOffAllParts();
        SkipButton.inConviniPart = true;
        ConviniPart.SetActive(true);
        conviniInitializer.ReInitialize();
    }

    public static void SwitchToAdventurePart(int sceneNumber)
    {
        SetOffAllParts();
        SkipButton.inConviniPart = false;
        commonObjectsInitializer.SaveConviniDefault();
        AdventurePart.SetActive(true);
        adventurePartInitializer.ReInitialize(sceneNumber);
    }

    public static void SwitchToConviniEndingPart()
    {
        SetOffAllParts();
        SkipButton.inConviniPart = false;
        ConviniEndingPart.SetActive(true);
    }

    public static void SwitchToConviniPartWithFade()
    {
        CoroutineHandler.StartStaticCoroutine(SwitchToConvWithFade());
    }

    public static void SwitchToConviniPartSpecific()
    {
        CoroutineHandler.StartStaticCoroutine(SwitchToConvSpecific());
    }


    public static void SwitchToAdventurePartWithFade(int sceneNumber)
    {
        CoroutineHandler.StartStaticCoroutine(SwitchToAdvWithFade(sceneNumber));
    }

    public static void SwitchToConviniEndingPartWithFade()
    {
        CoroutineHandler.StartStaticCoroutine(SwitchToConvEndWithFade());
    }

    private static IEnumerator SwitchToConvWithFade()
    {
        EffectController.DoEffect("フェード");
        yield return new WaitForSeconds(1);
        SwitchToConviniPart();
    }

    /// <summary>
    /// Unlike the plain fade, this path marks the convini specific state before switching and calls
    /// the ending event after ReInitialize.
    /// </summary>
    private static IEnumerator SwitchToConvSpecific()
    {
        EffectController.DoEffect("TVノイズ");
        AudioController.PlaySE("ノイズ");
        yield return new WaitForSeconds(2);
        commonObjectsInitializer.MarkConviniSpecificState();
        SwitchToConviniPart();
        ConviniStageSwitcher.CallEndingEvent();
    }

    private static IEnumerator SwitchToAdvWithFade(int sceneNumberToSwitch)
    {
        EffectController.DoEffect("フェード");
        yield return new WaitForSeconds(1);
        SwitchToAdventurePart(sceneNumberToSwitch);
    }

    private static IEnumerator SwitchToConvEndWithFade()
    {
        EffectController.DoEffect("TVノイズ");
        yield return new WaitForSeconds(2);
        SwitchToConviniEndingPart();
    }

    public static void BackToTitle()
    {
        // Static fields here keep their values across scene loads, which is why Initialize resets
        // startFromConvini and initializeFinished.
        SceneManager.LoadScene("TitleScene");
    }
}
