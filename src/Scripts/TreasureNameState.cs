/*
 * Tracks three story flags and uses them to mask treasure names with block characters. It then
 * builds a scripted message line whose wording depends on the treasure's rarity and on whether its
 * name was masked.
 */
using UnityEngine;

public class TreasureNameState : MonoBehaviour
{
    private bool R1Read;
    private bool SR0Read;
    private bool contaminated;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ReadR1()
    {
        R1Read = true;
    }
    public void ReadSR0()
    {
        SR0Read = true;
    }
    public void Contaminate()
    {
        contaminated = true;
    }
    /// <summary>
    /// Checks run in order and the first match wins, so a treasure matching an earlier flag keeps
    /// that fixed mask even when contaminated. One name is masked while not contaminated and stays
    /// readable once contamination is set, the reverse of how the other names behave. A
    /// contaminated name of length 5 becomes five block characters.
    /// </summary>
    public string GetModifiedName(string treasureName)
    {
        string newName = "";
        if (R1Read && treasureName == "やっこ")
        {
            newName = "███";
        }
        else if(SR0Read && treasureName == "二階堂冷")
        {
            newName = "████";
        }
        else if(contaminated && treasureName != "有沢姫子")
        {
            newName = new string('█', treasureName.Length);
        }
        else if(!contaminated && treasureName == "有沢姫子")
        {
            newName = "████";
        }
        else
        {
            newName = treasureName;
        }
        return newName;
    }
    public string GenerateMessage(Treasure treasure)
    {
        bool modified = false;
        string modifiedName = GetModifiedName(treasure.name);
        // Masked results begin with a block character, so checking the first character tells
        // masked names from unmasked ones.
        if (modifiedName[0] == '█')
        {
            modified = true;
        }
        // The rarity mark, the possibly masked name and the description are wrapped in one orange
        // rich-text span that each branch below embeds.
        string addedMessage = "<color=orange>" + Treasure.rarityToMark[treasure.rarity] + modifiedName + "\n（" + treasure.desc + ")</color>";
        string comment = "";

        // N and R produce the same lines, and a rarity outside these four cases leaves the message
        // empty.
        switch (treasure.rarity)
        {
            case Treasure.Rarity.N:
                if(modified)
                {
                    comment =
                        "$ S(a104); S(r101); @(n, " + addedMessage + "\nを思い出した……？);";
                }
                else
                {
                    comment = "$ S(a104); S(r100); @(n, " + addedMessage + "\nを思い出した。);";
                }
                break;
            case Treasure.Rarity.R:
                if(modified)
                {
                    comment = 
                        "$ S(a104); S(r101); @(n, " + addedMessage + "\nを思い出した……？);";
                }
                else
                {
                    comment = "$ S(a104); S(r100); @(n, " + addedMessage + "\nを思い出した。);";
                }
                break;
            case Treasure.Rarity.SR:
                if(modified)
                {
                    comment =
                        "$ S(a105); A(a, shake((0, 3), 0.15, 1)); @(a, やっ????\n" +
                        addedMessage + "\nを????????????); W(0.1); SE(アタック54);";
                }
                else
                {
                    comment =
                        "$ S(a105); A(a, shake((0, 3), 0.15, 1)); @(a, やったー！\n" +
                        addedMessage + "\nをゲットしましたよ！); W(0.1); SE(アタック54);";
                }
                break;
            // SSR uses a stronger shake than SR and, when masked, a garbled line.
            case Treasure.Rarity.SSR:
                if(modified)
                {
                    comment =
                        "$ S(a106); A(a, shake((0, 3), 0.3, 2)); @(a, ほっ███████\n" + 
                        addedMessage + "\nを█████ですすすすすすすたね！); W(0.1); SE(アタック54);";
                }
                else
                {
                    comment =
                            "$ S(a106); A(a, shake((0, 3), 0.3, 2)); @(a, ほっほーい！\n"
                            + addedMessage + "\nをゲットです！　やりましたね！); W(0.1); SE(アタック54);";
                }
                break;
        }
        return comment;
    }
}
