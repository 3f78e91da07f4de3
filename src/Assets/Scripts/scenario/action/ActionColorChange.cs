/*
 * Scripted action that changes one character's color to a target over a given time, through its
 * effector.
 */
using UnityEngine;

public class ActionColorChange : Action
{
    private Color targetColor;
    private float time;

    /// <summary>
    /// Expects two strings: a 4-component vector and a float duration. Only the first letter of
    /// characterString picks the character. If the count is wrong, it logs and leaves the effector
    /// unset.
    /// </summary>
    public ActionColorChange(string characterString, string[] variables) : base(characterString, variables)
    {
        if(variables.Length != 2)
        {
            Debug.LogError("variable size is invalid(ActionColorChange)");
            return;
        }

        effector = GetCharacterEffectorOf(characterString[0]);

        if(!Utilities.TryParseVector4(variables[0], out Vector4 v4) ||
           !float.TryParse(variables[1], out time))
        {
            Debug.LogError("variables are invalid (ActionColorChange)");
        }
        // A Vector4 converts implicitly to a Color, with x, y, z and w becoming r, g, b and a.
        targetColor = v4;
    }

    public override void Execute()
    {
        effector.ChangeColor(targetColor, time);
    }


}
