/*
 * Turns scenario text into batches of commands: '#' lines are dropped, the text is wrapped in
 * EC(0)/EC(1) markers, split on '$' into groups, and each group is split on ';' into commands that
 * CommandTranslator builds. Read hands out one group per call while currentPos advances, and
 * ReadAllCommands drains the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class TextReader
{
    private List<string> commandgroups;  //1つの要素は各文に相当
    private int currentPos;              //今何要素目を参照しているか
    private CommandTranslator commandTranslator = new CommandTranslator();    //commandgroupからCommandに翻訳する過程でこれは無いと厳しい

    public TextReader(TextAsset textAsset)
    {
        //シナリオファイルを読み込む
        string textAll = textAsset.text;
        Debug.Log(textAll);
        commandgroups = TextToCommandGroups(textAll);
        currentPos = 0;
    }

    public TextReader(string text)
    {
        //テキストからコマンドグループに翻訳
        commandgroups = TextToCommandGroups(text);
        currentPos = 0;
    }

    private List<string> TextToCommandGroups(string textAll)
    {
        // Removes each line starting with '#' together with the newlines after it.
        textAll = Regex.Replace(textAll, @"^#.*\n+", string.Empty, RegexOptions.Multiline);
        textAll = AddCursorControl(textAll);
        //txtから取得した文字列を$で区切って、配列に格納
        return textAll.TrimStart('$').Split('$').ToList();
    }

    private List<string> CommandGroupToCommands(string commandgroup){
        
        var ret = new List<string>();

        int bakPos = 0;
        int idx = 0;
        foreach(char c in commandgroup){
            // Only text ending in ';' becomes a command: "a;b;c" gives "a" and "b", dropping "c".
            if(c == ';'){
                ret.Add(commandgroup.Substring(bakPos, idx - bakPos));
                bakPos = idx + 1;
            }
            idx++;
        }
        return ret;
    }

    public Queue<Command> Read()
    {
        if (currentPos >= commandgroups.Count) return new Queue<Command>();
        var commands = CommandGroupToCommands(commandgroups[currentPos]);
        var ret = new Queue<Command>();
        foreach(var command in commands){
            ret.Enqueue(commandTranslator.Translate(command));
        }
        currentPos += 1;
        return ret;
    }

     public Queue<Queue<Command>> ReadAllCommands()
    {
        var ret = new Queue<Queue<Command>>();
        while(true)
        {
            var commands = Read();
            // Stops at the first empty queue, from running past the last group or from a group
            // containing no ';'.
            if (commands.Count == 0){
                return ret;
            }
            ret.Enqueue(commands);
        }
    }

    public void ChangeText(TextAsset textAsset)
    {
        string textAll = textAsset.text;
        commandgroups = TextToCommandGroups(textAll);
        currentPos = 0;
    }

    public void ChangeText(string text)
    {
        commandgroups = TextToCommandGroups(text);
        currentPos = 0;
    }

    public void AddText(string text)
    {
        // Strips the closing EC(1) from existing groups so only the appended text ends with one;
        // currentPos is kept, so reading resumes where it was.
        for (int i = commandgroups.Count - 1; i >= 0; i--)
        {
            commandgroups[i] = commandgroups[i].Replace("EC(1);", "");
        }
        commandgroups = commandgroups.Concat(TextToCommandGroups(text)).ToList();
    }

    private string AddCursorControl(string src){
        string ret = src;
        // For "$A;$B;" this yields "$ EC(0); A;$B; EC(1);", later split into " EC(0); A;" and "B;
        // EC(1);".
        ret = "$ EC(0); "+ret.TrimStart('$');
        ret += " EC(1);";
        return ret;
    }
}
