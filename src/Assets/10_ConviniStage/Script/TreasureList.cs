/*
 * Holds the collected treasures, adding each distinct one once and removing random units weighted
 * by their counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureList : MonoBehaviour
{
    private List<Treasure> treasures = new List<Treasure>();

    void Start()
    {
        
    }

    public List<Treasure> GetList()
    {
        // Returns a copy, so callers can change the returned list without changing this one.
        return new List<Treasure>(treasures);
    }

    public void AddTreasure(Treasure treasure)
    {
        bool found = false;
        for (int i = 0; i < treasures.Count; i++)
        {
            if (treasure.IsSameAs(treasures[i]))
            {
                found = true;
            }
        }

        // A treasure that matches an existing entry by IsSameAs is not added again.
        if (!found)
        {
            treasures.Add(treasure);
        }
    }

    public void RemoveTreasures(int removeNum)
    {
        if (removeNum == 0)
            return;

        int total = 0;
        for (int i = 0; i < treasures.Count; i++)
        {
            total += treasures[i].count;
        }

        for (int i = 0; i < removeNum; i++)
        {
            // The cast gives 0 to total - 1. With counts 2 and 3 and randIdx 3, the first entry is
            // skipped (3 - 2 = 1) and the second loses one. Entries with a count of 0 are never
            // picked.
            int randIdx = (int)Random.Range(0, total - 0.0001f);
            for (int j = 0; j < treasures.Count; j++)
            {
                if (randIdx < treasures[j].count)
                {
                    treasures[j].RemoveOne();
                    break;
                }
                else
                {
                    randIdx -= treasures[j].count;
                }
            }
            // One unit fewer remains for the next draw.
            total--;
        }
    }

    public void ListChangeFinish()
    {
        for (int i = 0; i < treasures.Count; i++)
        {
            treasures[i].FinishChange();
        }
    }
}
