/*
 * Tracks in static state how far the stage has advanced and applies the changes that go with each
 * step. Progress(key) runs one of four key-specific value or label changes, counts the step and
 * marks the key. ApplyProgressToUIs then applies the visual effects for the new step count. A step
 * can be deferred with ReserveProgress and applied later by CheckForReservation. CallEndingEvent
 * relabels the UI, blocks clicks and hands the cached ending text to the text system. Initialize
 * must run before the ending can be shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class ConviniStageSwitcher
{
    public static GameObject[] works;
    public static BackgroundGraphics backgroundGraphics;
    public static ConviniTurnSwitcher conviniTurnSwitcher;
    public static EnergyCalculator energyCalculator;
    public static ConviniTextSystem conviniTextSystem;
    public static TreasureListUI treasureListUI;
    public static TimeUI timeUI;
    public static CountUI countUI;
    public static ValuesUI valuesUI;
    public static AriButton ariButton;
    public static ConviniUILabelChanger conviniUILabelChanger;
    public static TreasureNameState treasureNameState;
    public static PostEffect mainCameraEffect;
    public static PanelEffector panelEffector;
    public static Material glitchMaterial;
    private static string endingEventText;

    /// <summary>
    /// Counts Progress calls since Initialize, whatever the key, and the visuals follow this count.
    /// For example, keys 3 then 0 give stages 1 and 2, which set background images 13 and then 21.
    /// </summary>
    private static int currentStage = 0;
    /// <summary>
    /// One flag for each key from 0 to 4, so any key passed to Progress must be in that range.
    /// </summary>
    private static bool[] done = Enumerable.Repeat(false, 5).ToArray();
    public static bool progressReserved = false;
    /// <summary>
    /// progressReserved is the flag that is checked. -1 is only the value it holds when nothing has
    /// been reserved.
    /// </summary>
    public static int reservedKey = -1;

    public static void Initialize()
    {
        currentStage = 0;
        done = Enumerable.Repeat(false, 5).ToArray();
        progressReserved = false;
        reservedKey = -1;

        // Loaded once here and cached for CallEndingEvent.
        endingEventText = (Resources.Load("Texts/RouteAri/[C]RouteAriTrueEnding") as TextAsset).ToString();
    }

    /// <summary>
    /// Only one key is stored, so a second call before CheckForReservation replaces the first.
    /// </summary>
    public static void ReserveProgress(int key)
    {
        progressReserved = true;
        reservedKey = key;
    }

    public static void CheckForReservation()
    {
        // The flag is cleared before Progress runs, so a reservation is applied at most once.
        if (progressReserved)
        {
            progressReserved = false;
            Progress(reservedKey);
        }
    }

    /// <summary>
    /// Key 4 matches no case, but it still advances the stage count and runs the visual step.
    /// </summary>
    public static void Progress(int key)
    {
        switch (key)
        {
            case 0:
                treasureNameState.ReadR1();
                treasureListUI.UpdateUI();
                break;
            case 1:
                // AddTime returns the new remaining time, which is shown right away.
                int timeRemain = conviniTurnSwitcher.AddTime(20);
                timeUI.ChangeRemainTime(timeRemain);
                countUI.SetLabel("回回回回回回回");                
                break;
            case 2:
                // IncreaseSumDirectly returns the new energy total for the display.
                int energy = energyCalculator.IncreaseSumDirectly(100);
                valuesUI.ChangeEnergyValue(energy);
                conviniUILabelChanger.ChangeEnergyLabel("げ??き");
                conviniUILabelChanger.ChangeIncrementLabel("げ??き回??量");
                break;
            case 3:
                treasureNameState.ReadSR0();
                treasureListUI.UpdateUI();
                break;
        }

        currentStage++;
        done[key] = true;
        ApplyProgressToUIs();
    }

    /// <summary>
    /// Effects are applied once on entering each count and are not replayed for earlier counts.
    /// Counts above 4 only call ariButton.Proceed.
    /// </summary>
    private static void ApplyProgressToUIs()
    {
        Debug.Log("進度" + currentStage);
        ariButton.Proceed();
        switch (currentStage)
        {
            case 0:
                break;

            case 1:
                backgroundGraphics.ChangeImage(13);

                // Tilts works[1] by 10 degrees around Z.
                works[1].transform.rotation = Quaternion.Euler(0, 0, -10);
                break;

            case 2:
                backgroundGraphics.ChangeImage(21);
                conviniUILabelChanger.ChangeTreasureLogo("<i>た??らもﾉ</i>");

                break;

            case 3:
                panelEffector.SetNoise(true);
                panelEffector.SetColorRapid(new Color(0, 0, 0, 0.05f));

                Image workImg = works[0].GetComponentInChildren<Image>();
                workImg.material = glitchMaterial;

                // A negative X scale mirrors works[2] horizontally.
                works[2].transform.localScale = new Vector3(-1, 1, 1);

                backgroundGraphics.ChangeImage(14);

                break;

            case 4:
                panelEffector.SetNoise(true);
                // Same noise as stage 3, with a darker overlay: alpha 0.15 against 0.05.
                panelEffector.SetColorRapid(new Color(0, 0, 0, 0.15f));

                AudioController.PlayBGM("冷蔵庫");

                backgroundGraphics.ChangeImage(15);

                mainCameraEffect.SetGlitch(true);
                treasureNameState.Contaminate();
                treasureListUI.UpdateUI();
                break;
        }
    }

    /// <summary>
    /// Sets the static clickUnabled flag on all three button types before loading the ending text.
    /// endingEventText is null until Initialize has run.
    /// </summary>
    public static void CallEndingEvent()
    {
        conviniUILabelChanger.ChangeEnergyLabel("豁ｻ繧薙〒");
        conviniUILabelChanger.ChangeIncrementLabel("譌ｩ縺上″縺ｦ");
        conviniUILabelChanger.ChangeTimeLabel("縺顔ｵゅ＞");
        conviniUILabelChanger.ChangeTreasureLogo("隕壹∴縺ｦ縺ｦ");
        conviniUILabelChanger.ChangeTreasureRank("雖後＞");
        countUI.SetLabel("蟇偵＞蟇偵＞蟇偵＞");

        mainCameraEffect.SetGlitch(true);

        TreasureTextButton.clickUnabled = true;
        CountableTextButton.clickUnabled = true;
        AriButton.clickUnabled = true;
        conviniTextSystem.SetNewText(endingEventText);
    }
}
