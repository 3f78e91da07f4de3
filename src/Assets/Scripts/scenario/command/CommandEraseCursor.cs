/*
 * Scenario command that calls MarkTextEnd on the shared static cursorWait with true when its
 * single argument is 1, and with false otherwise.
 */
using UnityEngine;

public class CommandEraseCursor : Command
{
    public static CursorWait cursorWait;
    private int erase;

    public CommandEraseCursor(string[] variables) : base(variables)
    {
        // A wrong argument count or a non-integer argument only logs an error; erase stays 0, so
        // Execute passes false.
        if(variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(CommandEraseCursor)");
            return;
        }

        if(!int.TryParse(variables[0], out erase))
        {
            Debug.LogError("invalid variable(CommandEraseCursor)");
            return;
        }

    }

    public override void Execute()
    {
        if(erase == 1)
        {
            cursorWait.MarkTextEnd(true);
        }
        else
        {
            cursorWait.MarkTextEnd(false);
        }
    }
}
