/*
 * Script command setting the text window's frame interval from one integer argument; the static
 * textWindowController must be assigned before Execute.
 */
using UnityEngine;

public class CommandTextSpeed : Command
{
    public static TextWindowController textWindowController;

    private int newInterval;
	
    public CommandTextSpeed(string[] variables) : base(variables)
    {
        if (variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(CommandTextSpeed)");
            return;
        }

        // On a wrong count or a failed parse newInterval stays 0.
        if (!int.TryParse(variables[0], out newInterval)) Debug.LogError("invalid wait seconds: " + variables[0] + " (CommandTextSpeed)");
        

    }

    public override void Execute()
    {
        textWindowController.intervalFrame = newInterval;
    }
}
