/*
 * Scripted action that moves one character by a 2D offset over a given time, through its effector.
 */
using UnityEngine;

public class ActionMove : Action
{
    private Vector2 movement;
    private float time;

    /// <summary>
    /// Expects an offset vector string and then a float duration. The first letter of
    /// characterString selects the character. Parse failures are only logged.
    /// </summary>
    public ActionMove(string characterString, string[] variables) : base(characterString, variables)
    {
        if(variables.Length != 2)
        {
            Debug.LogError("variable size is invalid(ActionMove)");
            return;
        }

        effector = GetCharacterEffectorOf(characterString[0]);
        if(!Utilities.TryParseVector2(variables[0], out movement) ||
           !float.TryParse(variables[1], out time))
        {
            Debug.LogError("variables are invalid (ActionMove)");
        }
    }

    public override void Execute()
    {
        effector.MovePositionRelatively(time, movement);
    }
}
