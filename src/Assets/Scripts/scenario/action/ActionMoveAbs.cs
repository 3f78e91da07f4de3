/*
 * Scripted action that places one character at an absolute 2D position, with no duration argument.
 */
using UnityEngine;

public class ActionMoveAbs : Action
{
    private Vector2 newPos;

    /// <summary>
    /// Takes exactly one argument, a Vector2 string, and the first letter of characterString picks
    /// the character. Errors are logged, not thrown.
    /// </summary>
    public ActionMoveAbs(string characterString, string[] variables) : base(characterString, variables)
    {
        if(variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(ActionMoveAbs)");
            return;
        }

        effector = GetCharacterEffectorOf(characterString[0]);
        if(!Utilities.TryParseVector2(variables[0], out newPos))
        {
            Debug.LogError("variables are invalid (ActionMoveAbs)");
        }
    }

    public override void Execute()
    {
        effector.MovePositionAbsolutely(newPos);
    }
}
