/*
 * Plays one action's results on screen as a sequence of steps. InvokeUpdateUIEvent stores the new
 * values and starts at step 0 with four steps. When a turn ends, InvokeUpdateTurnEvent, called
 * after it, extends the sequence to six steps. Update runs the current step once, then waits until
 * the static Proceed advances the shared step and clears currentStepCompleted. After the last
 * step, clicks are re-enabled unless the game has ended, and the step returns to -1; at -1 with
 * endGame set, the score window is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConviniUIsUpdater : MonoBehaviour
{
    public TreasureListUI treasureListUI;
    public ValuesUI valuesUI;
    public TimeUI timeUI;
    public CountUI countUI;
    public ConviniTextSystem conviniTextSystem;
    public ScoreWindow scoreWindow;
    public TreasureNameState treasureNameState;
    public GameObject[] conviniWorks;
    public TreasureList treasureList;
    public GameObject turnSwitchEffectPrefab;
    public Canvas canvas;

    /// <summary>
    /// Static so Proceed can advance the sequence without an instance; -1 means no sequence is
    /// running.
    /// </summary>
    private static int currentStep;
    private static int maxStep;
    /// <summary>
    /// True once Update has run the current step, until the next Proceed.
    /// </summary>
    private static bool currentStepCompleted;

    private Treasure _treasure;
    private List<Treasure> _newTreasureList;
    private int _newEnergy;
    private int _newIncrement;
    private int _timeRemain;
    private int _count;

    /// <summary>
    /// Gains from the action itself; the OneTurn fields hold the gains from the end of the turn.
    /// </summary>
    private int energyDiff;
    private int incrDiff;
    private int energyDiffOneTurn;
    private int incrDiffOneTurn;

    private bool endGame;

    void Start()
    {
        currentStep = -1; // pause update

        maxStep = 0;
        currentStepCompleted = true;

        endGame = false;
    }

    void Update()
    {
        // Runs on every frame once the sequence has ended after EndGame, setting the score again
        // each time.
        if(currentStep == -1 && endGame)
        {
            scoreWindow.SetScore(_newEnergy);
            scoreWindow.gameObject.SetActive(true);
        }

        if (currentStepCompleted || currentStep == -1)
            return;

        switch (currentStep)
        {
            // Step 0 shows the action's text, time and count, and disables every clickable until
            // the last step.
            case 0:
                SetTextsToTextSystem();
                timeUI.ChangeRemainTime(_timeRemain);
                countUI.SetCount(_count);
                ConviniWork.clickUnabled = true;
                TreasureTextButton.clickUnabled = true;
                CountableTextButton.clickUnabled = true;
                AriButton.clickUnabled = true;
                break;

            case 1:
                treasureListUI.UpdateForNewTreasure(_treasure, _newTreasureList);
                break;

            case 2:
                valuesUI.ChangeEnergyValue(_newEnergy);
                valuesUI.ChangeIncrementValue(_newIncrement);
                treasureList.ListChangeFinish();
                break;

            case 3:
                // With maxStep 4 this is the last step and does nothing else; the turn effect runs
                // only when InvokeUpdateTurnEvent has raised maxStep to 6.
                if (currentStep == maxStep - 1)
                    break;

                Instantiate(turnSwitchEffectPrefab, canvas.transform);
                // Adds the turn-end gains to the stored values, which step 4 then pushes to the
                // UI.
                _newEnergy += energyDiffOneTurn;
                _newIncrement += incrDiffOneTurn;
                AddTurnTextsToTextSystem();
                break;

            case 4:
                foreach (GameObject g in conviniWorks)
                {
                    ConviniWork work = g.GetComponent<ConviniWork>();
                    work.DoSlideUp();
                }

                valuesUI.ChangeEnergyValue(_newEnergy);
                valuesUI.ChangeIncrementValue(_newIncrement);
                break;

            case 5:
                StartCoroutine(DoWorkSwitchEffect());
                break;
        }

        if (currentStep == maxStep - 1)
        {
            if (!endGame)
            {
                ConviniWork.clickUnabled = false;
                TreasureTextButton.clickUnabled = false;
                CountableTextButton.clickUnabled = false;
                AriButton.clickUnabled = false;
            }
            currentStep = -1;
        }

        currentStepCompleted = true;
    }

    private IEnumerator DoWorkSwitchEffect()
    {
        foreach(GameObject g in conviniWorks)
        {
            ConviniWork work = g.GetComponent<ConviniWork>();
            work.DoSlideDown();

            // Each work starts sliding down 0.1 seconds after the previous one.
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void InvokeUpdateUIEvent(Treasure treasure, List<Treasure> newTreasureList, int newEnergy, int newIncrement, int timeRemain, int count)
    {
        // Computed before the fields are overwritten, so these are diffs against the previous
        // call; on the first call _newEnergy is 0, so energyDiff equals newEnergy.
        energyDiff = newEnergy - _newEnergy;
        incrDiff = newIncrement - _newIncrement;

        _treasure = treasure;
        _newTreasureList = newTreasureList;
        _newEnergy = newEnergy;
        _newIncrement = newIncrement;
        _timeRemain = timeRemain;
        _count = count;

        currentStep = 0;
        // Resets maxStep to 4, so InvokeUpdateTurnEvent has to be called after this, not before.
        maxStep = 4;
        currentStepCompleted = false;
    }

    private void SetTextsToTextSystem()
    {
        string newText = "";

        newText += treasureNameState.GenerateMessage(_treasure);
        if(_treasure.removeNum > 0)
        {
            newText += " $ EV(コンビニ進行); "
            + "S(r103); SE(平手打ち); @(n, なんか<color=orange>" + _treasure.removeNum + "つ</color>くらい大事なことを忘れた気がする……。);";
        }
        else
        {
            newText += " EV(コンビニ進行);";
        }

        newText += "$ EV(コンビニ進行); "
            + "S(a104); SE(パワーアップ); @(a, げんきが<color=orange>" + energyDiff + "</color>、\nげんき回復量が<color=orange>" + incrDiff + "</color>増えました！); EC(1); "
            + "$ EV(コンビニ進行);";

        conviniTextSystem.SetNewText(newText);
    }

    public void AddTurnTextsToTextSystem()
    {
        string newText = "";
        // Thresholds are checked from the highest down, so an energy of 15000 takes the 10000
        // branch.
        if (_newEnergy > 500000)
            newText += "$ S(r147); SE(詠唱); @(n, あれええええ？？？？\nなにこれ？？？？？);\n";
        else if (_newEnergy > 100000)
            newText += "$ S(r117); SE(アタック54); @(n, 悪くない！\n悪くないよ紬！！);\n";
        else if (_newEnergy > 20000)
            newText += "$ S(r110); SE(アタック54); @(n, すごく楽しい気持ちになってきた！);\n";
        else if (_newEnergy > 10000)
            newText += "$ S(r142); SE(かわいい動き); @(n, かなり気分が良くなってきた。);\n";
        else if (_newEnergy > 3000)
            newText += "$ S(r100); SE(かわいい動き); @(n, 少し元気が出てきた気がする。);\n";
        else
            newText += "$ S(r109); SE(間抜け); @(n, 働いても働いてもすごくつらい……。);\n";

        if (incrDiffOneTurn == 0)
            newText += "$ S(a106); SE(パワーアップ); @(a, げんきが<color=orange>" + energyDiffOneTurn + "</color>回復しましたよ！); EV(コンビニ進行);";
        else
            newText += "$ S(a106); SE(パワーアップ); @(a, げんきが<color=orange>" + energyDiffOneTurn + "</color>回復しましたよ！\n" + "ついでに回復量も<color=orange>" + incrDiffOneTurn + "</color>増えました！);" +
                " EV(コンビニ進行);";
        newText += "$ S(a104); @(a, お仕事の<color=orange>むずかしさ</color>が変わりましたよ！" + "\n引き続きがんばっていきましょう！); " +
            "EV(コンビニ進行);";

        conviniTextSystem.AddText(newText);
    }

    public static void Proceed()
    {
        // Advances to the next step, which Update runs on its next frame.
        if(currentStep < maxStep)
            currentStep++;
        else
            Debug.LogError("too much proceeds");
        currentStepCompleted = false;
    }

    public void InvokeUpdateTurnEvent(int newEnergy, int newIncr)
    {
        maxStep = 6;
        // Measured against the _newEnergy that InvokeUpdateUIEvent already set for the same
        // action, so it counts only the turn-end change; 500 after the action and 650 after the
        // turn gives 150.
        energyDiffOneTurn = newEnergy - _newEnergy;
        incrDiffOneTurn = newIncr - _newIncrement;
    }

    public void EndGame()
    {
        endGame = true;
    }
}
