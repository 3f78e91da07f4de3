/*
 * Builds a static catalogue of treasures grouped by rarity and then by colour, and hands out the
 * live lists on request. `Start` creates an empty list for every rarity and colour pair, then
 * registers each treasure. Each registration helper builds a `Treasure`, adds it to its bucket and
 * attaches a lambda. The lambda either adjusts the increment (order 0 for additions, 1 for
 * multiplications) or adjusts the sum. The fluent setters on `Treasure` let extra options such as
 * `WillRemove` be chained onto the returned object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TreasureTable : MonoBehaviour
{
    /// <summary>
    /// Static and shared by all instances; the inner dictionaries stay empty until `Start` fills in
    /// one list for each colour.
    /// </summary>
    private static Dictionary<Treasure.Rarity, Dictionary<Treasure.CategoryColor, List<Treasure>>> allTreasureTable = new Dictionary<Treasure.Rarity, Dictionary<Treasure.CategoryColor, List<Treasure>>>{
        {Treasure.Rarity.N, new Dictionary<Treasure.CategoryColor, List<Treasure>>{}},
        {Treasure.Rarity.R, new Dictionary<Treasure.CategoryColor, List<Treasure>>{}},
        {Treasure.Rarity.SR, new Dictionary<Treasure.CategoryColor, List<Treasure>>{}},
        {Treasure.Rarity.SSR, new Dictionary<Treasure.CategoryColor, List<Treasure>>{}}
    };
    // Start is called before the first frame update
    void Start()
    {
        foreach (var rarity in new List<Treasure.Rarity>(allTreasureTable.Keys))
        {
            foreach (Treasure.CategoryColor categoryColor in System.Enum.GetValues(typeof(Treasure.CategoryColor)))
            {
                // Assigning a new list rather than adding to an existing one means a repeated
                // `Start` empties the table before registration runs again, instead of duplicating
                // entries.
                allTreasureTable[rarity][categoryColor] = new List<Treasure>();
            }
        }
        // Must run after the loop above, since `RegisterTreasure` indexes
        // `allTreasureTable[rarity][categoryColor]`, which throws `KeyNotFoundException` before
        // the list exists.
        RegisterTreasures();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public List<Treasure> GetTableElement(Treasure.Rarity rarity, Treasure.CategoryColor color)
    {
        // Returns the table's own list, so callers that modify it change the catalogue itself.
        return allTreasureTable[rarity][color];
    }

    void RegisterTreasures()
    {
        RegisterPlusIncrTreasure(Treasure.CategoryColor.BLACK, Treasure.Rarity.N, "作業興奮", 1);
        RegisterPlusIncrTreasure(Treasure.CategoryColor.BLACK, Treasure.Rarity.R, "両親", 4);
        RegisterPlusIncrTreasure(Treasure.CategoryColor.YELLOW, Treasure.Rarity.N, "諦念", 1);
        RegisterPlusIncrTreasure(Treasure.CategoryColor.YELLOW, Treasure.Rarity.R, "やっこ", 5);
        RegisterPlusIncrTreasure(Treasure.CategoryColor.RED, Treasure.Rarity.N, "現実逃避", 2);
        RegisterPlusIncrTreasure(Treasure.CategoryColor.RED, Treasure.Rarity.R, "安堂紬", 10);
        RegisterPlusIncrTreasure(Treasure.CategoryColor.BLUE, Treasure.Rarity.R, "華屋敷香織", 10);
        RegisterPlusIncrTreasure(Treasure.CategoryColor.BLUE, Treasure.Rarity.SR, "霊感", 50);
        RegisterPlusIncrTreasure(Treasure.CategoryColor.RED, Treasure.Rarity.SSR, "シュシュ", 200);

        RegisterPlusSumTreasure(Treasure.CategoryColor.BLUE, Treasure.Rarity.N, "霊的な何か", 10);
        RegisterPlusSumTreasure(Treasure.CategoryColor.YELLOW, Treasure.Rarity.SR, "献立", 200);
        RegisterPlusSumTreasure(Treasure.CategoryColor.BLACK, Treasure.Rarity.SSR, "有沢姫子", 1000);

        RegisterMultipleSumTreasure(Treasure.CategoryColor.BLUE, Treasure.Rarity.SR, "貧富", 2);
        RegisterMultipleSumTreasure(Treasure.CategoryColor.BLUE, Treasure.Rarity.SSR, "ドライヤー", 4);

        // Integer division: with sum 23 the increment grows by 4. Order 0 places it with the
        // additive effects.
        RegisterTreasure(Treasure.CategoryColor.YELLOW, Treasure.Rarity.SSR, "ゲーム", "合計値の1/5を常に回復量に加算")
            .SetCalculateIncrementFunc((ref int increment, int sum) => increment += sum / 5, 0);
        // Chained on the same object: the increment lambda and order 1 are set first, then
        // `removeNum` is set to 2.
        RegisterTreasure(Treasure.CategoryColor.RED, Treasure.Rarity.SR, "あだ名", "たからものを2つ捨て回復量倍率を3倍")
            .SetCalculateIncrementFunc((ref int increment, int sum) => increment *= 2, 1)
            .WillRemove(2);
        RegisterTreasure(Treasure.CategoryColor.RED, Treasure.Rarity.SSR, "屠殺", "たからものを4つ捨て回復量倍率を6倍")
            .SetCalculateIncrementFunc((ref int increment, int sum) => increment *= 5, 1)
            .WillRemove(4);
        // Sum effects leave `orderToCalculate` at its default 0; with increment 7, sum grows by
        // 21.
        RegisterTreasure(Treasure.CategoryColor.YELLOW, Treasure.Rarity.SSR, "風邪", "現在の回復量の3倍を加算")
            .SetCalculateSumFunc((int increment, ref int sum) => sum += increment * 3);
        RegisterTreasure(Treasure.CategoryColor.BLACK, Treasure.Rarity.SR, "二階堂冷", "現在の回復量の2倍を加算")
            .SetCalculateSumFunc((int increment, ref int sum) => sum += increment * 2);

    }

    Treasure RegisterTreasure(Treasure.CategoryColor categoryColor, Treasure.Rarity rarity, string name, string desc)
    {
        Treasure newTreasure = new Treasure(categoryColor, rarity, name, desc);
        // Throws if `Start` has not yet created this rarity and colour list.
        allTreasureTable[rarity][categoryColor].Add(newTreasure);
        return newTreasure;
    }

    Treasure RegisterPlusIncrTreasure(Treasure.CategoryColor categoryColor, Treasure.Rarity rarity, string name, int val)
    {
        string descString = "回復量基礎値が" + val + "増加";
        // `val` is captured by the lambda, so each treasure keeps its own amount. With val 4 the
        // increment rises by 4 and the description reads "回復量基礎値が4増加".
        return RegisterTreasure(categoryColor, rarity, name, descString)
            .SetCalculateIncrementFunc((ref int increment, int sum) => increment += val, 0);
    }

    Treasure RegisterMultipleIncrTreasure(Treasure.CategoryColor categoryColor, Treasure.Rarity rarity, string name, int val)
    {
        string descString = "回復量倍率を" + val + "倍";
        return RegisterTreasure(categoryColor, rarity, name, descString)
            .SetCalculateIncrementFunc((ref int increment, int sum) => increment *= val, 1);
    }

    Treasure RegisterPlusSumTreasure(Treasure.CategoryColor categoryColor, Treasure.Rarity rarity, string name, int val)
    {
        string descString = "げんきが" + val + "増加";
        return RegisterTreasure(categoryColor, rarity, name, descString)
            .SetCalculateSumFunc((int increment, ref int sum) => sum += val);
    }

    Treasure RegisterMultipleSumTreasure(Treasure.CategoryColor categoryColor, Treasure.Rarity rarity, string name, int val)
    {
        string descString = "げんきを" + val + "倍";
        // Scales the whole sum; with val 2, a sum of 150 becomes 300.
        return RegisterTreasure(categoryColor, rarity, name, descString)
            .SetCalculateSumFunc((int increment, ref int sum) => sum *= val);
    }
}
