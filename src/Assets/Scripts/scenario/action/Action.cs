/*
 * Base for scripted character actions. Each subclass parses its arguments into fields in its
 * constructor and replays them in Execute through one CharacterEffector.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Action
{
    /// <summary>
    /// Assigned from outside and indexed through idxTable, so it needs at least five entries.
    /// </summary>
    public static CharacterEffector[] characterEffectors;
    protected CharacterEffector effector;
    private static readonly Dictionary<char, int> idxTable = new Dictionary<char, int>
        {{'r',0}, {'h',1}, {'a',2}, {'m',3}, {'y',4}};

    protected Action(string characterString, string[] variables)
    {

    }

    /// <summary>
    /// Maps a one-letter code to its effector, for example 'm' to characterEffectors[3]. Unknown
    /// letters are logged and give null.
    /// </summary>
    protected CharacterEffector GetCharacterEffectorOf(char chara)
    {
        if(idxTable.ContainsKey(chara))
        {
            return characterEffectors[idxTable[chara]];
        }
        else
        {
            Debug.LogError("character idx is invalid (Action)");
            return null;
        }
    }

    public abstract void Execute();
}
