/*
 * Spawns named visual effects from prefab and parent arrays supplied by CommonObjectsInitializer,
 * and tracks the ones that must be removed later. DoEffect looks the name up in a table,
 * instantiates the prefab under the chosen parent and records it unless the entry says otherwise.
 * The name 消去 erases the recorded effects instead, and unknown names are logged and ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public static class EffectController
{
    public static GameObject[] effects;
    public static Transform[] effectsParents;
    public static List<GameObject> currentEffectObjects = new List<GameObject>();

    /// <summary>
    /// The values are the prefab index, the parent index, and whether the object stays untracked,
    /// which keeps EraseEffects from destroying it.
    /// </summary>
    static private readonly Dictionary<string, (int, int, bool)> effectIdxTable = new Dictionary<string, (int, int, bool)> {
        ["TVノイズ"] = (0, 0, true),
        ["フェード"] = (1, 0, true),
        ["ノイズ"] = (2, 0, true),
        ["ダンサー"] = (3,1,false),
        ["街灯"] = (4,1,false),
        ["黒枠"] = (5,2,false),
        ["人影"] = (6,1,false),
        ["タンポポ"] = (7,1,false),
        ["パーティクル全域1"] = (8,1,false),
        ["炸裂アリ"] = (9,1,false),
    };
    public static void Reset()
    {
        EraseEffects();
    }
    public static void DoEffect(string effectName)
    {
        if (effectName == "消去")
        {
            EraseEffects();
            return;
        }
        if (!effectIdxTable.ContainsKey(effectName))
        {
            Debug.LogError("invalid effect name: " + effectName + " (EffectController)");
            return;
        }
        var info = effectIdxTable[effectName];
        var obj = GameObject.Instantiate(effects[info.Item1], effectsParents[info.Item2]);
        if (!info.Item3)
        {
            currentEffectObjects.Add(obj);
        }
    }
    public static void EraseEffects()
    {
        foreach (var effectObj in currentEffectObjects)
        {
            // Entries already destroyed elsewhere compare equal to null in Unity and are skipped.
            if (effectObj != null)
            {
                GameObject.Destroy(effectObj);
            }
        }
        currentEffectObjects = new List<GameObject>();
    }
}
