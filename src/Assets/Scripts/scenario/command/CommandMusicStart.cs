/*
 * Scenario command for background music. Its single argument is either one of two reserved words,
 * for stop and restart, or the name of a track to play.
 */
using UnityEngine;

public class CommandMusicStart : Command
{
    private string musicName;
    private bool StopMusic;
    private bool ReStartMusic;

    public CommandMusicStart(string[] variables) : base(variables)
    {
        if(variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(CommandMusicStart)");
            return;
        }

        // The reserved words are checked first, so a track cannot use either of those names.
        if(variables[0] == "停止")
        {
            StopMusic = true;
            return;
        }
        else if(variables[0] == "再開")
        {
            StopMusic = false;
            ReStartMusic = true;
            return;
        }
        
        StopMusic = false;
        ReStartMusic = false;
        musicName = variables[0];
    }

    public override void Execute()
    {
        // Stop is checked before restart; otherwise the stored track name is played.
        if(StopMusic)
            AudioController.StopBGM();
        else if(ReStartMusic)
            AudioController.ReStartBGM();
        else
            AudioController.PlayBGM(musicName);
    }
}
