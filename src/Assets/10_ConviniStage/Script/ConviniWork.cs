/*
 * A clickable job button whose type sets both its time cost and its label, with types rerolled at
 * equal weights. Execute runs one action: it removes and adds treasures, recomputes energy, spends
 * time through the turn switcher and hands the results to the UI updater. When the turn switches,
 * it also adds the turn-end energy. The static fields are shared by every work, so one
 * clickUnabled flag turns all the buttons on or off together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConviniWork : MonoBehaviour
{
    public enum WorkType
    {
        EASY,
        MIDEASY,
        MIDDIF,
        DIF
    }

    /// <summary>
    /// The rates add up to 1; ChangeWorkTypeRandomly picks a type by cumulative sum.
    /// </summary>
    private static readonly (WorkType, float)[] typeRateTable = 
        { (WorkType.EASY, 0.25f), (WorkType.MIDEASY, 0.25f), (WorkType.MIDDIF, 0.25f), (WorkType.DIF, 0.25f) };

    /// <summary>
    /// The time cost per type, subtracted from the remaining time and shown on the label.
    /// </summary>
    private static readonly Dictionary<WorkType, int> costTable = new Dictionary<WorkType, int>()
    {
        { WorkType.EASY, 1 },
        { WorkType.MIDEASY, 2 },
        { WorkType.MIDDIF, 5},
        { WorkType.DIF, 10 }
    };

    private static readonly Dictionary<WorkType, string> typeNameTable = new Dictionary<WorkType, string>()
    {
        { WorkType.EASY, "超かんたん" },
        { WorkType.MIDEASY, "かんたん" },
        { WorkType.MIDDIF, "ちょいむず"},
        { WorkType.DIF, "むずかしい"}
    };

    public static Waiter waiter;
    public static TreasureSelector treasureSelector;
    public static EnergyCalculator energyCalculator;
    public static ConviniTurnSwitcher conviniTurnSwitcher;
    public static TreasureList treasureList;
    public static ConviniUIsUpdater conviniUIsUpdater;
    public static GameObject turnSwitchEffectPrefab;
    /// <summary>
    /// While true, labels stop refreshing, so a rerolled type is not shown; Execute sets it when
    /// the turn switches.
    /// </summary>
    public static bool stopUIUpdate;
    public static bool clickUnabled;
    public WorkType workType;
    public Treasure.CategoryColor categoryColor;
    public string workName;

    void Start()
    {
        stopUIUpdate = false;
        clickUnabled = true;
        ApplyWorkTypeToUI();
    }

    void Update()
    {
        if (clickUnabled)
        {
            GetComponent<Button>().interactable = false;
            GetComponentInChildren<Image>().raycastTarget = false;
            // The label is hidden with zero alpha while clicks are disabled.
            GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0);
        }
        else
        {
            GetComponent<Button>().interactable = true;
            GetComponentInChildren<Image>().raycastTarget = true;
            GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1);
        }

        if (!stopUIUpdate)
            ApplyWorkTypeToUI();
    }

    public void ChangeWorkTypeRandomly()
    {
        float val = Random.value;

        float sum = 0;
        // With val 0.6 the sums run 0.25, 0.5, 0.75, so MIDDIF is chosen; if no sum exceeds val,
        // workType stays as it was.
        foreach((WorkType work, float rate) in typeRateTable)
        {
            sum += rate;
            if (sum > val)
            {
                workType = work;
                break;
            }
        }
    }

    public void DoSlideUp()
    {
        GetComponent<Animator>().Play("SlideUp");
    }

    public void DoSlideDown()
    {
        GetComponent<Animator>().Play("SlideDown");
    }

    private void ApplyWorkTypeToUI()
    {
        gameObject.GetComponentInChildren<Text>().text = "<size=14>" + workName + "</size>\n<size=3> \n</size>" +
            typeNameTable[workType] + "\n(-" + costTable[workType].ToString() + "分)";
    }

    public void Execute()
    {
        // Ignored while the waiter is waiting or while a UI sequence has disabled clicks.
        if (waiter.isWaiting || clickUnabled)
            return;

        AudioController.PlaySE("決定");
        Treasure newTreasure = treasureSelector.GetNewTreasure(workType, categoryColor);

        // Treasures are removed first, then the new one is counted and added, and energy is
        // computed from the resulting list.
        treasureList.RemoveTreasures(newTreasure.removeNum);
        newTreasure.AddOne();
        treasureList.AddTreasure(newTreasure);

        List<Treasure> newTreasureList = treasureList.GetList();
        (int newEnergy, int newIncrement) = energyCalculator.UpdateForNewTreasure(newTreasure, newTreasureList);

        // InvokeUpdateUIEvent has to run before InvokeUpdateTurnEvent, since it resets maxStep and
        // sets the energy that the turn gain is measured from.
        var (timeRemain,isSwitched, count) = conviniTurnSwitcher.TimePass(costTable[workType]);
        conviniUIsUpdater.InvokeUpdateUIEvent(newTreasure, newTreasureList, newEnergy, newIncrement, timeRemain, count);

        if (isSwitched)
        {
            newEnergy = energyCalculator.IncreaseSum();
            newIncrement = energyCalculator.ReCalculateIncr(newTreasureList);
            conviniUIsUpdater.InvokeUpdateTurnEvent(newEnergy, newIncrement);

            stopUIUpdate = true;
        }

        if (timeRemain <= 0)
        {
            conviniUIsUpdater.EndGame();
        }
    }
}
