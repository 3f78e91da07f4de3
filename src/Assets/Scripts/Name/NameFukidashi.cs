/*
 * Shows exactly one object from the shared static sippos array for the given name, chosen through
 * a fixed name-to-index table.
 */
using System.Collections.Generic;
using UnityEngine;

public class NameFukidashi : NameReceiveObject
{
    public static GameObject[] sippos;

    readonly Dictionary<string, int> nameToIdx = new Dictionary<string, int>
    {
        { "" , 1 },
        { "ヒメコ＝アリ" , 0 },
        { "二階堂 冷" , 2 },
    };


    void SetAllSippoOff()
    {
        foreach(var obj in sippos)
        {
            obj.SetActive(false);
        }
    }

    public override void SetName(string text)
    {
        SetAllSippoOff();
        // An unknown name throws KeyNotFoundException, and the table maps to indices 0 to 2, so
        // sippos needs at least three entries.
        sippos[nameToIdx[text]].SetActive(true);
    }
}
