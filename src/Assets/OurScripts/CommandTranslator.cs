/*
 * Turns a script line of the form NAME(args) into a Command: the text before the first '(' picks a
 * type from commandTable, and the text inside the parentheses, split by
 * Utilities.VariablesStringToVariables, goes to that type's string[] constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class CommandTranslator
{
    private static readonly Dictionary<string, Type> commandTable = new Dictionary<string, Type>
    {
        {"@", typeof(CommandText)},
        {"S", typeof(CommandShow)},
        {"E", typeof(CommandErase)},
        {"W", typeof(CommandWait)},
        {"EF", typeof(CommandEffect)},
        {"A", typeof(CommandAction)},
        {"SEL", typeof(CommandSelect)},
        {"SE", typeof(CommandSE)},
        {"MS", typeof(CommandMusicStart)},
		{"EV", typeof(CommandEvent)},
		{"B", typeof(CommandBackGround)},
		{"EC", typeof(CommandEraseCursor)},
		{"SP", typeof(CommandTextSpeed)},
		{"@@", typeof(CommandTextOneShot)},
    };
    /// <summary>
    /// E.g. "W(1.5)" gives cmdType "W" and variable "1.5"; with no '(' cmdType stays empty, so an
    /// error is logged and null returned.
    /// </summary>
    public Command Translate(string commandstring)
    {
        // AAA(xxx, yyy, zzz)
        // ("@", "Alice(おはよう)")
        commandstring.Trim();
        string cmdType = "";
        string variable = "";
        int idx = 0;
        foreach (char c in commandstring)
        {
            if (c == '(')
            {
                cmdType = commandstring.Substring(0, idx).Trim();
                variable = commandstring.Substring(idx + 1, commandstring.Length - (idx + 1)).Trim();
                // Remove last ")"
                variable = variable.Remove(variable.Length - 1);
                break;
            }
            idx++;
        }
        if (commandTable.ContainsKey(cmdType))
        {
          
			Type cmd = commandTable[cmdType];
            string[] variables = Utilities.VariablesStringToVariables(variable);
			// Casting to object passes the array as one constructor argument rather than spreading
			// it as params.
			return (Command)Activator.CreateInstance(cmd, (object)variables);
        }

        Debug.LogError("Command type is invalid:" + cmdType);
        return null;
    }
}
