/*
 * Picks a random treasure for a work type and category colour in two steps. First comes a weighted
 * rarity roll from the static rate table, then a uniform pick from the treasure table's list for
 * that rarity and colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureSelector : MonoBehaviour
{
    public TreasureTable treasureTable;
    struct RarityElement
    {
        public float _rate { get; }
        public Treasure.Rarity _rarity { get; }
        public RarityElement(float rate, Treasure.Rarity rarity)
        {
            _rate = rate;
            _rarity = rarity;
        }
    }
    /// <summary>
    /// The rates within each work type sum to 1 and are read cumulatively in listed order.
    /// </summary>
    static readonly Dictionary<ConviniWork.WorkType, RarityElement[]> RarityTable = new Dictionary<ConviniWork.WorkType, RarityElement[]>{
        {ConviniWork.WorkType.EASY, new RarityElement[]{
            new RarityElement(0.80f, Treasure.Rarity.N), new RarityElement(0.20f, Treasure.Rarity.R) } },
        {ConviniWork.WorkType.MIDEASY, new RarityElement[]{
            new RarityElement(0.10f, Treasure.Rarity.N),
            new RarityElement(0.85f, Treasure.Rarity.R),
            new RarityElement(0.05f, Treasure.Rarity.SR) } },
        {ConviniWork.WorkType.MIDDIF, new RarityElement[]{
            new RarityElement(0.60f, Treasure.Rarity.R),
            new RarityElement(0.35f, Treasure.Rarity.SR),
            new RarityElement(0.05f, Treasure.Rarity.SSR) } },
        {ConviniWork.WorkType.DIF, new RarityElement[]{
            new RarityElement(0.40f, Treasure.Rarity.R),
            new RarityElement(0.35f, Treasure.Rarity.SR),
            new RarityElement(0.25f, Treasure.Rarity.SSR) } }
    };
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public Treasure GetNewTreasure(ConviniWork.WorkType workType, Treasure.CategoryColor categoryColor)
    {
        float random = Random.value;
        RarityElement[] rarityElementList = RarityTable[workType];
        float threshold = 0f;
        // Defaults to the last rarity in case float rounding leaves the cumulative total at or
        // below the roll, such as a roll of exactly 1.
        Treasure.Rarity chosenRarity = rarityElementList[rarityElementList.Length - 1]._rarity;
        foreach (RarityElement rarityElement in rarityElementList)
        {
            threshold += rarityElement._rate;
            // For MIDEASY and a roll of 0.5, the threshold is 0.10 after N and 0.95 after R, so R
            // is chosen.
            if(threshold > random)
            {
                chosenRarity = rarityElement._rarity;
                break;
            }
        }
        List<Treasure> treasureList = treasureTable.GetTableElement(chosenRarity, categoryColor);

        // Random.Range with floats can return the maximum itself. With 4 treasures, a roll of 4.0
        // becomes 3.99999, which truncates to index 3.
        random = Random.Range(0f, treasureList.Count);
        if (random >= treasureList.Count)
        {
            random -= 0.00001f;
        }
        return treasureList[(int)random];
    }
}
