/*
 * Base for selections with a target scene number and shared SceneSwitcher.
 */
using UnityEngine;

public abstract class Selection: MonoBehaviour
{
    public static SceneSwitcher sceneSwitcher;

    public int nextSceneNumber;

    public abstract void Execute();

    protected Selection()
    {

    }

}
