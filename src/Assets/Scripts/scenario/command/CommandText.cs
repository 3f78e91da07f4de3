/*
 * Scenario command for one line of dialogue. The constructor maps a speaker code to a display name
 * and keeps the text. Execute sends both to the text window and adds a formatted entry to the
 * backlog.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandText : Command
{
    /// <summary>
    /// Maps speaker codes to display names; "n" maps to an empty name, so its lines are logged
    /// without a name or brackets.
    /// </summary>
    private static readonly Dictionary<string, string> nameTable = new Dictionary<string, string>
        {{"n", ""}, {"r", "二階堂 冷"}, {"h", "華屋敷 香織"}, {"a", "ヒメコ＝アリ"}, {"m", "安堂 紬"},
         {"y", "やっこ"}, {"s", "謎の石"}, {"A", "有沢\u3000姫子"}};
    public static TextWindowController textWindowController;
    public static BackLog backLog;
    /// <summary>
    /// Defaults to empty, so an unknown speaker code leaves the line without a name.
    /// </summary>
    private string nameToChange = "";
    private string textToChange = "";

    public CommandText(string[] variables) : base(variables)
    {
        if(variables.Length != 2)
        {
            Debug.LogError("variable size is invalid(CommandText)");
            return;
        }

        if(nameTable.ContainsKey(variables[0]))
        {
            nameToChange = nameTable[variables[0]];    
        }
        else
        {
            Debug.LogError("invalid name index: " + variables[0] + " (CommandText)");
        }
        
        textToChange = variables[1];
    }

    public override void Execute()
    {
        textWindowController.AddText(textToChange, nameToChange);
        AddTextToBackLog();
    }

    /// <summary>
    /// A line without a name is logged as bare text; otherwise it is logged as the name followed by
    /// the text in 「」 brackets, so name X and text "hi" give X「hi」. Logging is skipped when no
    /// backlog is set.
    /// </summary>
    private void AddTextToBackLog()
    {
        string logString;
        if(nameToChange == "")
            logString = textToChange;
        else
            logString =  nameToChange + "「" + textToChange + "」";

        if(backLog != null)
            backLog.AddLog(logString);
    }
}
