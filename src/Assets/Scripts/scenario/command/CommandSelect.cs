/*
 * Scenario command that shows choice buttons and takes no arguments. Execute asks the static
 * sceneSwitcher for the current selection entries, spawns one button per entry and gives every
 * spawned button the same list of all of them. The static prefab and parent fields must be set
 * before Execute runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CommandSelect : Command
{
    public static GameObject selectionButtonPrefab;
    public static GameObject selectionButtonParent;
    public static GameObject selectionOthersParent;
    public static GameObject[] selectionOthersPrefabs;
    public static SceneSwitcher sceneSwitcher;
    /// <summary>
    /// Button type 1 uses selectionOthersPrefabs[0], type 2 uses index 1, and so on.
    /// </summary>
    private static readonly int prefabOffset = 1;

    public CommandSelect(string[] variables) : base(variables)
    {

    }

    public override void Execute()
    {
        var selectionInfos = sceneSwitcher.GetSelectionInfos();

        List<GameObject> selectionButtonObjects = new List<GameObject>();

        foreach(var arg in selectionInfos)
        {
            string selectionString = arg.selectionString;
            int selectionNextSceneNumber = arg.selectionNextSceneNumber;
            int type = arg.buttonType;

            // Type 0 is a standard button under selectionButtonParent with its label text set.
            // Other types use a prefab from selectionOthersPrefabs under a separate parent, and
            // their label is not set.
            if(type == 0)
            {
                GameObject selectionButton = Object.Instantiate(selectionButtonPrefab, selectionButtonParent.transform);
                selectionButton.GetComponentInChildren<Text>().text = selectionString;
                selectionButton.GetComponent<SelectionButton>().nextSceneNumber = selectionNextSceneNumber;
                selectionButtonObjects.Add(selectionButton);
            }
            else
            {
                GameObject selectionButton = Object.Instantiate(selectionOthersPrefabs[type-prefabOffset], selectionOthersParent.transform);
                selectionButton.GetComponent<SelectionButton>().nextSceneNumber = selectionNextSceneNumber;
                selectionButtonObjects.Add(selectionButton);
            }
        }

        // クリックされるとこの配列の中のオブジェクトは消されるべき //
        foreach(GameObject obj in selectionButtonObjects)
        {
            // Every button gets the same list instance, which holds all the buttons of this
            // choice, itself included.
            obj.GetComponent<SelectionButton>().objectsDestroyedAfterSelected = selectionButtonObjects;
        }
    }
}
