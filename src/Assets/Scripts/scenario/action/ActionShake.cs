/*
 * Scripted action that shakes a character back and forth around its starting point a set number of
 * times.
 */
using UnityEngine;

public class ActionShake : Action
{
    private int numAction;
    private float interval;
    private Vector2 movement;

    /// <summary>
    /// The argument order is offset vector, interval, then repeat count. All three are parsed into
    /// fields here.
    /// </summary>
    public ActionShake(string characterString, string[] variables) : base(characterString, variables)
    {
        if(variables.Length != 3)
        {
            Debug.LogError("variable size is invalid(ActionShake)");
            return;
        }

        effector = GetCharacterEffectorOf(characterString[0]);
        if(!int.TryParse(variables[2], out numAction) ||
           !float.TryParse(variables[1], out interval) ||
           !Utilities.TryParseVector2(variables[0], out movement))
        {
            Debug.LogError("variables are invalid (ActionShake)");
        }
    }

    public override void Execute()
    {
        // Each cycle moves +movement over a quarter interval, -2*movement over half, then
        // +movement over the last quarter, for a net move of zero. For example, movement (5,0) and
        // interval 0.4 give +5 over 0.1 s, -10 over 0.2 s and +5 over 0.1 s. All these calls are
        // made within this one Execute call.
        for(int i=0; i<numAction; i++)
        {
            effector.MovePositionRelatively(interval/4, movement);
            effector.MovePositionRelatively(interval/2, -2*movement);
            effector.MovePositionRelatively(interval/4, movement);
        }
    }
}
