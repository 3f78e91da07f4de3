/*
 * Maps scene numbers to text resource files and to branch choices, and tells the text system which
 * file to play. Switch resets the shared objects to adventure defaults, records the scene number,
 * then loads the mapped file. Initialize starts at scene 0. GetSelectionInfos returns the choice
 * list for the current scene, with the tuple elements renamed to selection text, next scene number
 * and button type.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneSwitcher : MonoBehaviour
{
    // key -> 遷移先とその分岐を作る選択肢のキャラ名と、その分岐後のシーンnumber。
    private static readonly Dictionary<int, List<(string charName, int jumpTo, int callback)>> selectionTable = new Dictionary<int, List<(string charName, int jumpTo, int callback)>> {
        // switchに渡される引数（sceneNumberとする）は、シーンの通し番号みたいなものを割り振り、それを参照する。
        [0] = new List<(string charName, int jumpTo, int callback)> { ("華屋敷香織", 200, 1), ("ヒメコ＝アリ", 400, 2), ("安堂紬", 600, 3), ("やっこ", 800, 4) },
    };
    private static readonly Dictionary<int, string> sceneNumberToFileNameTable = new Dictionary<int, string> {
        [0] = "OpeningLong",
        [200] = "RouteAri/RouteAriOpening",
        [400] = "RouteAri/RouteAriOpening",
        [401] = "RouteAri/RouteAriGoodEnding",
        [402] = "RouteAri/RouteAriBadEnding",
        [403] = "RouteAri/RouteAriTreasure0",
        [404] = "RouteAri/RouteAriTreasure1",
        [405] = "RouteAri/RouteAriTreasure2",
        [406] = "RouteAri/RouteAriTreasure3",
        [407] = "RouteAri/RouteAriTreasure4",
        [408] = "RouteAri/RouteAriTreasure5",
        [409] = "RouteAri/RouteAriTreasure6",
        [410] = "RouteAri/RouteAriTreasure7",
        [411] = "RouteAri/RouteAriTreasure8",
        [412] = "RouteAri/RouteAriTreasure9",
        [413] = "RouteAri/RouteAriTreasure10",
        [414] = "RouteAri/RouteAriGoodEnding2",
        [415] = "RouteAri/RouteAriGoodEnding3",

        [600] = "RouteAri/RouteAriOpening",
        [800] = "RouteAri/RouteAriOpening",
        [4004] = "sampleText",
    };
    private int currentSceneNumber;
    private const int initialSceneNumber = 0;
    public AdventurePartTextSystem adventurePartTextSystem;

    public CommonObjectsInitializer commonObjectsInitializer;
    void Start()
    {
    }

    public void Initialize()
    {
        Switch(initialSceneNumber);
        adventurePartTextSystem.SendSignal();
    }

    void Update()
    {

    }

    public (string selectionString, int selectionNextSceneNumber, int buttonType)[] GetSelectionInfos()
    {
        // Requires currentSceneNumber to be a key of selectionTable. Only 0 is, so any other
        // number makes the indexer throw KeyNotFoundException.
        return selectionTable[currentSceneNumber].ToArray();
    }

    public void Switch(int sceneNumber)
    {
        commonObjectsInitializer.ResetObjectStatesToAdvPartDefault();
        currentSceneNumber = sceneNumber;
        // The number must be a key of sceneNumberToFileNameTable or the indexer throws. For
        // example, Switch(401) loads Texts/RouteAri/RouteAriGoodEnding through SwitchScene.
        adventurePartTextSystem.SwitchScene(sceneNumberToFileNameTable[currentSceneNumber]);

    }
}
