/*
 * Scenario command that calls a named game event. One argument selects a parameterless handler
 * from functionTable. Two arguments select a handler from functionWithOneVarTable and pass the
 * second argument as an int. The constructor stores the chosen delegate and the withVar flag, and
 * Execute calls whichever delegate that flag points to.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandEvent : Command
{
    private delegate void EventFunc();
    private delegate void EventFuncWithOneVar(int var0);
    private EventFunc eventFunc;
    private EventFuncWithOneVar eventFuncWithOneVar;
    /// <summary>
    /// Keys are the script event names, and most map straight to static methods. Two lambdas set or
    /// clear clickUnabled on four button classes at once, so those buttons are locked or unlocked
    /// as a set. Another lambda calls an effect with a fixed name.
    /// </summary>
    private static readonly Dictionary<string, EventFunc> functionTable = new Dictionary<string, EventFunc>
        {{"コンビニ移行", PartSwitcher.SwitchToConviniPartWithFade},
         {"タイトルバック", PartSwitcher.BackToTitle},
         {"コンビニ進行", ConviniUIsUpdater.Proceed},
         {"コンビニボタン操作禁止", ()=>{ConviniWork.clickUnabled = true; TreasureTextButton.clickUnabled = true; CountableTextButton.clickUnabled = true; AriButton.clickUnabled = true;}},
         {"コンビニボタン操作許可", ()=>{ConviniWork.clickUnabled = false; TreasureTextButton.clickUnabled = false; CountableTextButton.clickUnabled = false; AriButton.clickUnabled = false;}},
         {"TVノイズ", ()=>{EffectController.DoEffect("TVノイズ");}},
         {"コンビニ移行_特殊", PartSwitcher.SwitchToConviniPartSpecific},
         {"コンビニエンディング移行", PartSwitcher.SwitchToConviniEndingPartWithFade},
         {"BGM歪み", AudioController.AddSwingingDistortion},
         {"BGM歪みオフ", AudioController.RemoveSwingingDistortion}};
    private static readonly Dictionary<string, EventFuncWithOneVar> functionWithOneVarTable = new Dictionary<string, EventFuncWithOneVar>
        {{"コンビニフラグ", ConviniStageSwitcher.Progress},
         {"コンビニフラグ予約", ConviniStageSwitcher.ReserveProgress},
         {"アドベンチャー移行", PartSwitcher.SwitchToAdventurePartWithFade}};
    private bool withVar;
    private int variable;

    public CommandEvent(string[] variables) : base(variables)
    {
        if(variables.Length != 1 && variables.Length != 2)
        {
            Debug.LogError("variable size is invalid(CommandEvent)");
            return;
        }

        if(variables.Length == 2)
        {
            withVar = true;
            // A bad number is logged and variable stays 0, but the handler is still looked up.
            if(!int.TryParse(variables[1], out variable))
            {
                Debug.LogError("invalid variable: " + variables[1] + " (CommandEvent)");
            }
            if(functionWithOneVarTable.ContainsKey(variables[0]))
                eventFuncWithOneVar = functionWithOneVarTable[variables[0]];
            else
                Debug.LogError("invalid Event name: " + variables[0] + " (CommandEvent)");
        }
        else if(variables.Length == 1)
        {
            withVar = false;
            if(functionTable.ContainsKey(variables[0]))
                eventFunc = functionTable[variables[0]];
            else
                Debug.LogError("invalid Event name: " + variables[0] + " (CommandEvent)");
        }
    }

    public override void Execute()
    {
        // The flag set in the constructor decides which delegate runs; the other delegate is left
        // null.
        if(withVar)
            eventFuncWithOneVar(variable);
        else
            eventFunc();
    }
}
