/*
 * Script command that makes the shared static Waiter wait for a number of seconds parsed from its
 * single argument.
 */
using UnityEngine;

public class CommandWait : Command
{
    public static Waiter waiter;
    private float secondsToWait;

    public CommandWait(string[] variables) : base(variables)
    {
        if (variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(CommandWait)");
            return;
        }
        
        // Bad input leaves secondsToWait at 0.
        if (!float.TryParse(variables[0], out secondsToWait)) Debug.LogError("invalid wait seconds: " + variables[0] + " (CommandWait)");
        
    }

    public override void Execute()
    {
        waiter.Wait(secondsToWait);
    }
}
