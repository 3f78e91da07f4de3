/*
 * Models one treasure: its colour, rarity, name, description and a held count. Optional delegates
 * apply its effect to the increment or the sum. Fluent setters return the same object so the
 * effect, calculation order and removal count can be chained onto construction. `AddOne` and
 * `RemoveOne` track both the total and the net change, which `FinishChange` resets.
 */
using System.Collections.Generic;
using UnityEngine;

public class Treasure
{
    public delegate void DoEffectsFunc();
    /// <summary>
    /// `ref` marks the value the delegate mutates: increment delegates change increment and read
    /// sum, while sum delegates do the reverse.
    /// </summary>
    public delegate void CalculateIncrementFunc(ref int increment, int sum);
    public delegate void CalculateSumFunc(int increment, ref int sum);
    public delegate void DoExtraThingsFunc();
    public CategoryColor categoryColor { get; }
    public enum CategoryColor
    {
        YELLOW, RED, BLUE, BLACK
    }
    public Rarity rarity { get; }
    public static readonly Dictionary<Rarity, string> rarityToMark = new Dictionary<Rarity, string>{
        {Rarity.N, "○" },
        {Rarity.R, "◇" },
        {Rarity.SR, "◆" },
        {Rarity.SSR, "★" }
    };
    public enum Rarity
    {
        N = 0,
        R = 1, 
        SR = 2, 
        SSR = 3
    }
    /// <summary>
    /// Set only through `SetCalculateIncrementFunc`; otherwise it stays 0.
    /// </summary>
    public int orderToCalculate { get; private set; }
    private uint id;
    /// <summary>
    /// Static counter giving each constructed treasure its own `id`.
    /// </summary>
    private static uint newId = 0;
    public static ConviniTextSystem conviniTextSystem;
    public string name { get; }
    public string desc { get; private set; }
    public int count { get; private set; }
    /// <summary>
    /// Net change since the last `FinishChange`: two `AddOne` calls and one `RemoveOne` call give
    /// 1.
    /// </summary>
    public int countDiff { get; private set; }
    public int removeNum { get; private set; }

    private DoExtraThingsFunc doExtraThingsFunc;
    private CalculateSumFunc calculateSumFunc;
    private CalculateIncrementFunc calculateIncrementFunc;

    public void DoExtraThings()
    {
        // With no delegate set, these calls do nothing and the passed values stay unchanged.
        doExtraThingsFunc?.Invoke();
    }

    public void CalculateSum(int increment, ref int sum)
    {
        calculateSumFunc?.Invoke(increment, ref sum);
    }

    public void CalculateIncrement(ref int increment, int sum)
    {
        calculateIncrementFunc?.Invoke(ref increment, sum);
    }

    public Treasure(CategoryColor categoryColor_, Rarity rarity_, string name_, string desc_)
    {
        categoryColor = categoryColor_;
        rarity = rarity_;
        name = name_;
        desc = desc_;
        count = 0;

        id = newId;
        newId++;

        removeNum = 0;
    }
    public void AddOne()
    {
        count++;
        countDiff++;
    }

    public void RemoveOne()
    {
        // At count 0 neither count nor countDiff changes, so count never goes negative.
        if (count > 0)
        {
            count--;
            countDiff--;
        }
    }

    public void FinishChange()
    {
        countDiff = 0;
    }

    public Treasure SetDoExtraThingsFunc(DoExtraThingsFunc func)
    {
        doExtraThingsFunc = func;
        return this;
    }

    public Treasure SetCalculateSumFunc(CalculateSumFunc func)
    {
        calculateSumFunc = func;
        return this;
    }

    public Treasure SetCalculateIncrementFunc(CalculateIncrementFunc func, int orderToCalculate_)
    {
        calculateIncrementFunc = func;
        orderToCalculate = orderToCalculate_;
        return this;
    }

    public Treasure WillRemove(int num)
    {
        removeNum = num;
        return this;
    }

    /// <summary>
    /// Compares by `id`, so two treasures with the same name are still different.
    /// </summary>
    public bool IsSameAs(Treasure treasure)
    {
        if (treasure.id == id) return true;
        return false;
    }
}
