/*
 * Scenario command that hides one character's graphics, chosen by the first letter of its single
 * argument.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandErase : Command
{
    public static CharacterGraphics[] characterGraphics;
    private static readonly Dictionary<char, int> idxTable = new Dictionary<char, int>
        {{'r',0}, {'h',1}, {'a',2}, {'m',3}, {'y',4}};
    private char chara;

    public CommandErase(string[] variables) : base(variables)
    {
        if(variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(CommandErase)");
            return;
        }

        // Only the first character is checked, so "r" and "rest" both select index 0.
        if(idxTable.ContainsKey(variables[0][0]))
            chara = variables[0][0];
        else
            Debug.LogError("invalid name index: " + variables[0][0] + " (CommandErase)");
    }

    public override void Execute()
    {
        // The lookup happens at run time, so characterGraphics must be set before Execute.
        characterGraphics[idxTable[chara]].Erase();
    }
}
