/*
 * Scenario command that plays a sound effect named by its single argument, passing the name
 * unchanged to AudioController.
 */
using UnityEngine;

public class CommandSE : Command
{
    private string seName;

    public CommandSE(string[] variables) : base(variables)
    {
        if(variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(CommandSE)");
            return;
        }

        seName = variables[0];        
    }

    public override void Execute()
    {
        AudioController.PlaySE(seName);
    }
}
