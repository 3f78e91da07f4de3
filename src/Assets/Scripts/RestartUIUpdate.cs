/*
 * Clears the static ConviniWork.stopUIUpdate flag, or starts a 1.2-second wait on the shared
 * Waiter.
 */
using UnityEngine;

public class RestartUIUpdate : MonoBehaviour
{
    public static Waiter waiter;

    public void ReStart()
    {
        ConviniWork.stopUIUpdate = false;
    }

    public void StartWait()
    {
        waiter.Wait(1.2f);
    }
}
