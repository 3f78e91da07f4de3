/*
 * Scenario command that shows a character with a chosen face and body. Its argument is one letter
 * for the character followed by a number that packs both choices.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandShow : Command
{
    public static CharacterGraphics[] characterGraphics;
    private static readonly Dictionary<char, int> idxTable = new Dictionary<char, int>
        {{'r',0}, {'h',1}, {'a',2}, {'m',3}, {'y',4}};
    private int charanumber;
    private int facenumber;
    private int bodynumber;

    public CommandShow(string[] variables) : base(variables)
    {
        if(variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(CommandShow)");
            return;
        }

        if(idxTable.ContainsKey(variables[0][0]))
        {
            charanumber = idxTable[variables[0][0]];
            int faceBodyNumber;
            // The number after the letter is split: the last two digits give the face and the rest
            // give the body. For example, "h1203" gives character 1, face 3 and body 12.
            if(!int.TryParse(variables[0].Substring(1), out faceBodyNumber))
            {
                Debug.LogError("invalid facebody number: " + variables[0].Substring(1) + " (CommandShow)");
                return;
            }
            facenumber = faceBodyNumber%100;
            bodynumber = faceBodyNumber/100;
        }
        else
            Debug.LogError("invalid name index: " + variables[0][0] + " (CommandShow)");
    }

    /// <summary>
    /// Face and body are changed first, so the pose is already updated when Show is called.
    /// </summary>
    public override void Execute()
    {
        characterGraphics[charanumber].ChangeFace(facenumber);
        characterGraphics[charanumber].ChangeBody(bodynumber);
        characterGraphics[charanumber].Show();
    }
}
