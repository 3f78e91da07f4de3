/*
 * Keeps the 50 most recent log strings, dropping the oldest when full.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BackLog : MonoBehaviour
{
    static readonly int logMax = 50;

    private Queue<string> logs;

    private void Start()
    {
        // Created in Start, so AddLog relies on Start having run.
        logs = new Queue<string>(logMax);
    }

    public void AddLog(string log)
    {

        if (logs.Count >= logMax) logs.Dequeue();
        logs.Enqueue(log);
    }
}
