/*
 * Builds treasure labels, two per row under this object's children, ordered by rarity.
 * UpdateForNewTreasure takes the current treasure list, regroups it into SSR, SR, R, N order in
 * treasureListSorted, then has UpdateUI destroy the old labels and instantiate one prefab per
 * treasure. Each label gets its text, a description, an optional increase or decrease flash with
 * floating count text, and either a scene number or a dialog text that its TreasureTextButton acts
 * on when clicked. Start must run first, since it collects the rows and loads the fallback text
 * for unmatched labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TreasureListUI : MonoBehaviour
{
    public GameObject treasureTextObjPrefab;
    public GameObject floatingText;

    public TreasureNameState treasureNameState;

    /// <summary>
    /// Direct children of this object in hierarchy order; each is one row holding up to two labels.
    /// </summary>
    List<Transform> rowTransList = new List<Transform>();
    /// <summary>
    /// Stays empty until UpdateForNewTreasure runs, so the UpdateUI call in Start only clears the
    /// rows.
    /// </summary>
    List<Treasure> treasureListSorted = new List<Treasure>();

    /// <summary>
    /// Bucket index per rarity; UpdateTreasureList uses it to put SSR first and N last.
    /// </summary>
    readonly Dictionary<Treasure.Rarity, int> rarityToIdx = new Dictionary<Treasure.Rarity, int>
    {
        { Treasure.Rarity.SSR, 0 },
        { Treasure.Rarity.SR , 1 },
        { Treasure.Rarity.R  , 2 },
        { Treasure.Rarity.N  , 3 }
    };

    /// <summary>
    /// Fallback dialog for an SR or SSR name with no scene number, or an N or R name with no dialog
    /// file.
    /// </summary>
    string unknownText;

    /// <summary>
    /// Keys are displayed names, so a treasure whose modified name matches no key gets unknownText
    /// instead of a scene link.
    /// </summary>
    readonly Dictionary<string, int> nameToSceneNumber = new Dictionary<string, int>
    {
        { "献立", 403 },
        { "ゲーム" , 404 },
        { "あだ名" , 405 },
        { "屠殺" , 406 },
        { "貧富" , 407},
        { "ドライヤー" , 408},
        { "二階堂冷" , 409},
        { "有沢姫子" , 410},
        { "風邪" , 411},
        { "シュシュ" , 412},
        { "霊感" , 413},
    };

    /// <summary>
    /// Values are file names under Texts/RouteAri/TreasureNR/, loaded when an N or R label is
    /// built.
    /// </summary>
    readonly Dictionary<string, string> nameToDialogFileName = new Dictionary<string, string>
    {
        { "作業興奮", "[C]RouteAriTreasureN0" },
        { "諦念" , "[C]RouteAriTreasureN1" },
        { "現実逃避" , "[C]RouteAriTreasureN2" },
        { "霊的な何か" , "[C]RouteAriTreasureN3" },
        { "両親", "[C]RouteAriTreasureR0" },
        { "やっこ", "[C]RouteAriTreasureR1" },
        { "安堂紬", "[C]RouteAriTreasureR2" },
        { "華屋敷香織", "[C]RouteAriTreasureR3" },
    };

    // Start is called before the first frame update
    void Start()
    {
        unknownText = (Resources.Load("Texts/RouteAri/TreasureNR/[C]RouteAriUnknown") as TextAsset).ToString();

        foreach (Transform tr in transform)
        {
            rowTransList.Add(tr);
        }

        UpdateUI();
    }

    public void UpdateUI()
    {
        // Clears every label from the previous pass before new ones are added.
        foreach(var tr in rowTransList)
        {
            foreach(Transform c in tr)
            {
                Destroy(c.gameObject);
            }
        }

        // Rows fill two labels at a time: with 5 treasures, labels 0 and 1 go to row 0, 2 and 3 to
        // row 1, and 4 to row 2, so there must be at least half as many rows as treasures, rounded
        // up.
        int treasureCnt = 0;
        int maxTreasureCnt = 2;
        int treasureRowIdx = 0;

        foreach (var treasure in treasureListSorted)
        {
            GameObject obj = CreateTreasureTextObj(treasure);
            obj.transform.SetParent(rowTransList[treasureRowIdx]);
            // SetParent keeps the world scale by default, so the local scale is reset to one after
            // reparenting.
            obj.transform.localScale = new Vector3(1, 1, 1);

            treasureCnt++;
            if(treasureCnt == maxTreasureCnt)
            {
                treasureRowIdx++;
                treasureCnt = 0;
            }
        }
    }

    GameObject CreateTreasureTextObj(Treasure treasure)
    {
        // Every later lookup uses this displayed name, except the raw-name check below.
        var showedName = treasureNameState.GetModifiedName(treasure.name);
        // Example: a count of 4 gives the rarity mark, the displayed name, then "x4".
        var text = Treasure.rarityToMark[treasure.rarity] + showedName + "x" + treasure.count;

        var treasureTextObj = Instantiate(treasureTextObjPrefab);
        treasureTextObj.GetComponent<Text>().text = text;
        treasureTextObj.GetComponent<TreasureTextButton>().SetDescriptionText(treasure.desc);

        if(showedName == "やっこ" || showedName == "二階堂冷")
        {
            treasureTextObj.GetComponent<TreasureTextButton>().SetSpecific();
        }

        // A zero countDiff adds neither flash nor floating text; positive uses the increase flash,
        // negative the decrease flash.
        if(treasure.countDiff != 0)
        {
            if(treasure.countDiff > 0)
            {
                treasureTextObj.GetComponent<TreasureTextButton>().InvokeIncreaseEvent();
            }
            else
            {
                treasureTextObj.GetComponent<TreasureTextButton>().InvokeDecreaseEvent();
            }

            var floatingObj = Instantiate(floatingText, treasureTextObj.transform);
            var desc = "<color=orange>";
            // Negative values already carry their sign from ToString, so only positives get a "+":
            // 3 becomes "+3", -2 stays "-2".
            desc += treasure.countDiff < 0 ? treasure.countDiff.ToString() : "+" + treasure.countDiff;
            desc += "</color>";
            floatingObj.GetComponent<Text>().text = desc;
        }


        // This treasure is matched by its raw name: it links to its scene only once the displayed
        // name equals the raw name, and otherwise gets a fixed dialog text.
        if (treasure.name == "有沢姫子")
        {
            if (showedName == "有沢姫子")
            {
                treasureTextObj.GetComponent<TreasureTextButton>().SetLink(nameToSceneNumber["有沢姫子"]);
            }
            else
            {
                var dialogText = (Resources.Load("Texts/RouteAri/TreasureNR/[C]RouteAriAriBefore") as TextAsset).ToString();
                treasureTextObj.GetComponent<TreasureTextButton>().SetDialogText(dialogText);
            }
        }
        else
        {
            // Other treasures branch by rarity: SR and SSR open a scene, N and R show a dialog,
            // and a name with no entry falls back to unknownText.
            if (treasure.rarity == Treasure.Rarity.SR || treasure.rarity == Treasure.Rarity.SSR)
            {
                if (nameToSceneNumber.ContainsKey(showedName))
                {
                    treasureTextObj.GetComponent<TreasureTextButton>().SetLink(nameToSceneNumber[showedName]);
                }
                else
                {
                    treasureTextObj.GetComponent<TreasureTextButton>().SetDialogText(unknownText);
                }
            }
            else if (treasure.rarity == Treasure.Rarity.N || treasure.rarity == Treasure.Rarity.R)
            {
                if (nameToDialogFileName.ContainsKey(showedName))
                {
                    var fileName = nameToDialogFileName[showedName];
                    var dialogText = Resources.Load("Texts/RouteAri/TreasureNR/" + fileName) as TextAsset;
                    treasureTextObj.GetComponent<TreasureTextButton>().SetDialogText(dialogText.ToString());
                }
                else
                {
                    treasureTextObj.GetComponent<TreasureTextButton>().SetDialogText(unknownText);
                }
            }
        }


        return treasureTextObj;
    }

    /// <summary>
    /// Rebuilds from the full list each time, so every label is recreated rather than updated in
    /// place.
    /// </summary>
    public void UpdateForNewTreasure(Treasure treasure, List<Treasure> newTreasureList)
    {
        UpdateTreasureList(newTreasureList);
        UpdateUI();
    }

    void UpdateTreasureList(List<Treasure> origList)
    {
        // Four buckets in rarityToIdx order; adding in list order keeps the original order within
        // a rarity. Example: [N a, SSR b, N c, R d] becomes [b, d, a, c].
        List<Treasure>[] rarityLists = new List<Treasure>[4];
        for(int i = 0; i < rarityLists.Length; i++)
        {
            rarityLists[i] = new List<Treasure>();
        }

        foreach(var treasure in origList)
        {
            rarityLists[rarityToIdx[treasure.rarity]].Add(treasure);
        }

        // A new list replaces the old one, so the list passed in is not modified.
        treasureListSorted = new List<Treasure>();
        foreach(var list in rarityLists)
        {
            treasureListSorted.AddRange(list);
        }

   }
}
