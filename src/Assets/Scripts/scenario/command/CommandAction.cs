/*
 * Scenario command that turns text such as "move(...)" into the matching Action subclass for a
 * character and runs it on Execute. The name before the parenthesis picks the type from
 * actionTable, and the text inside becomes that action's arguments.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandAction : Command
{
    /// <summary>
    /// Keys are the action names usable in scripts. Each listed type needs a public constructor
    /// taking (string, string[]), because Activator passes exactly those two.
    /// </summary>
    private static readonly Dictionary<string, System.Type> actionTable = new Dictionary<string, System.Type>
        {{"shake",typeof(ActionShake)},
         {"move",typeof(ActionMove)},
         {"moveabs",typeof(ActionMoveAbs)},
         {"color",typeof(ActionColorChange)}};
    private Action action;
    private string variablesString;

    /// <summary>
    /// Takes two arguments: the character string and the action text.
    /// </summary>
    public CommandAction(string[] variables) : base(variables)
    {
        if(variables.Length != 2)
        {
            Debug.LogError("variable size is invalid(CommandAction)");
            return;
        }

        action = CreateAction(variables[0], variables[1]);
    }

    private Action CreateAction(string charaString, string actionString)
    {
        // 動作の切り分け //
        actionString.Trim();
        int i=0;
        string actionName = "";
        // Finds the first '('. The name is the trimmed text before it, and the argument text is
        // everything after it, trimmed, minus its last character. For example, "move(1,2, 0.5)"
        // gives "move" and "1,2, 0.5". With no '(', actionName stays empty and the lookup below
        // fails.
        foreach(char c in actionString)
        {
            if(c == '(')
            {
                actionName = actionString.Substring(0,i).Trim();
                variablesString = actionString.Substring(i+1,actionString.Length-(i+1)).Trim();
                variablesString = variablesString.Remove(variablesString.Length-1);
                
                break;
            }
            i++;
        }
        // 動作の生成 //
        if(!actionTable.ContainsKey(actionName))
        {
            Debug.LogError("action type is invalid: " + actionName + "(CommandAction)");
            return null;
        }

        string[] variables = Utilities.VariablesStringToVariables(variablesString);
        
        // Builds the Action by reflection, passing the character string and the split argument
        // array.
        return (Action)System.Activator.CreateInstance(actionTable[actionName], new object[]{charaString, variables});
    }

    public override void Execute()
    {
        action.Execute();
    }
}
