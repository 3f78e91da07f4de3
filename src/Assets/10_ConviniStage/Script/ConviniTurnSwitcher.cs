/*
 * Tracks remaining time and the actions left in the current turn. Each TimePass costs one action,
 * and every fifth action rerolls the type of every object tagged "Work" and starts a new turn.
 */
using UnityEngine;

public class ConviniTurnSwitcher : MonoBehaviour
{
    private int timeRemain;
    private int actionRemainThisTurn;

    private const int timeMax = 120;
    private const int timeDecreaseOneTurn = 10;
    private const int actionMax = 5;

    public EnergyCalculator energyCalculator;

    void Awake()
    {
    }

    void Start()
    {
        timeRemain = timeMax;
        actionRemainThisTurn = actionMax;

        SwitchWorkTypes();
    }

    public (int,bool, int) TimePass(int time)
    {
        // Time can go below zero; the caller checks for that.
        timeRemain -= time;
        bool turnSwitched = UpdateTurnState();

        // From 120 with a cost of 10, the first call returns (110, false, 4).
        return (timeRemain, turnSwitched, actionRemainThisTurn);
    }

    public int AddTime(int time)
    {
        this.timeRemain += time;
        return timeRemain;
    }

    private bool UpdateTurnState()
    {
        actionRemainThisTurn--;

        if (actionRemainThisTurn == 0)
        {
            SwitchWorkTypes();
            actionRemainThisTurn = actionMax;
            return true;
        }

        return false;
    }

    private void SwitchWorkTypes()
    {
        GameObject[] works = GameObject.FindGameObjectsWithTag("Work");

        foreach (GameObject obj in works)
        {
            ConviniWork work = obj.GetComponent<ConviniWork>();
            work.ChangeWorkTypeRandomly();
        }
    }
}
