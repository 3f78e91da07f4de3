/*
 * Scenario command that sets or clears a background layer by name. The constructor turns the name
 * into an image index through idxTable and reads an optional layer number. Execute then acts on
 * the back layer (0) or the front layer (1). Both layers are static fields assigned from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandBackGround : Command
{
    public static BackgroundGraphics backgroundGraphics;
    public static BackgroundGraphics backgroundGraphicsFore;
    /// <summary>
    /// Maps names to image indexes; -1 means erase the layer instead of showing an image.
    /// </summary>
    private static readonly Dictionary<string, int> idxTable = new Dictionary<string, int>
        {{"消去",-1}, {"初期画像",0},
         {"コンビニ",1}, {"コンビニ外",2}, {"どこか",3}, {"自宅",4}, {"アイス屋",5}, {"大学",6}, {"絵",7}, {"部室",8}, {"夜の机",9}, {"公衆電話",10}, {"高校自宅",11}, {"中学自宅",12}, {"コンビニ深度2",13}, {"コンビニ深度3",14}, {"コンビニ深度4",15}, {"ライト",16}, {"立体交差",17}, {"踏切",18}, {"アイス屋2",19}, {"レストラン",20}, {"コンビニ深度1",21}, {"海",22}};
    private int bgnumber;
    private int bgObjNumber;

    public CommandBackGround(string[] variables) : base(variables)
    {
        // With one argument the back layer is used; a second argument picks the layer.
        if(variables.Length == 1)
        {
            SetBgImageIdx(variables[0]);
            bgObjNumber = 0;
        }
        else if(variables.Length == 2)
        {
            SetBgImageIdx(variables[0]);
            if(!int.TryParse(variables[1], out bgObjNumber))
            {
                Debug.LogError("invalid bg number(CommandBackGround)");
                return;
            }
        }
        else
        {
            Debug.LogError("variable size is invalid(CommandBackGround)");
        }
    }

    /// <summary>
    /// An unknown name is logged by its first character and leaves bgnumber at 0.
    /// </summary>
    private void SetBgImageIdx(string bgName)
    {
        if(idxTable.ContainsKey(bgName))
            bgnumber = idxTable[bgName];
        else
            Debug.LogError("invalid name index: " + bgName[0] + " (CommandBackGround)");
    }

    /// <summary>
    /// An index of -1 erases the layer. Any other index swaps the image and shows the layer, and
    /// index 22 also sets its color to opaque white.
    /// </summary>
    private void SetImage(int bgnum, BackgroundGraphics background)
    {
        if(bgnum == -1)
        {
            background.Erase();
        }
        else
        {
            background.ChangeImage(bgnum);
            background.Show();
            if(bgnum == 22)
                background.ChangeColor(new Color(1f,1f,1f,1f));
        }
    }

    public override void Execute()
    {
        // Layer numbers other than 0 or 1 do nothing.
        if(bgObjNumber == 0)
            SetImage(bgnumber, backgroundGraphics);
        else if(bgObjNumber == 1)
            SetImage(bgnumber, backgroundGraphicsFore);
    }
}
