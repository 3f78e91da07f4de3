/*
 * Keeps a running energy total and a per-step increment derived from a list of treasures. Adding a
 * treasure first applies its sum using the old increment. It then re-sorts the list by
 * orderToCalculate and rebuilds the increment, so treasures later in that order see the changes
 * made by earlier ones. IncreaseSum then adds the increment once per call.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class EnergyCalculator : MonoBehaviour
{
    private int currentEnergy;
    private int currentEnergyIncrement;
    // Start is called before the first frame update
    void Start()
    {
        currentEnergy = 0;
        currentEnergyIncrement = 0;
    }

    public (int, int) UpdateForNewTreasure(Treasure treasure, List<Treasure> treasureList)
    {
        treasure.DoExtraThings();
        treasure.CalculateSum(currentEnergyIncrement, ref currentEnergy);
        treasureList.Sort((a, b) => a.orderToCalculate - b.orderToCalculate);
        CalculateIncrement(treasureList);
        return (currentEnergy, currentEnergyIncrement);
    }

    void CalculateIncrement(List<Treasure> treasures)
    {
        // The reset is needed because every treasure adds into the same ref value. A treasure with
        // count 3 applies its increment three times, and one with count 0 contributes nothing.
        currentEnergyIncrement = 0;
        foreach (Treasure treasure in treasures)
        {
            for (int i = 0; i < treasure.count; ++i)
            {
                treasure.CalculateIncrement(ref currentEnergyIncrement, currentEnergy);
            }
        }
    }

    public int IncreaseSum()
    {
        currentEnergy += currentEnergyIncrement;
        return currentEnergy;
    }

    public int ReCalculateIncr(List<Treasure> treasureList)
    {
        treasureList.Sort((a, b) => a.orderToCalculate - b.orderToCalculate);
        CalculateIncrement(treasureList);
        return currentEnergyIncrement;
    }

    public int IncreaseSumDirectly(int x)
    {
        currentEnergy += x;
        return currentEnergy;
    }

    public int GetCurrentEnergy()
    {
        return currentEnergy;
    }

}
