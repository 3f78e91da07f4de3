/*
 * Selection that destroys each listed object, then switches to nextSceneNumber through the shared
 * SceneSwitcher.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectionButton : Selection
{
    public List<GameObject> objectsDestroyedAfterSelected;

    public void Start()
    {

    }

	public override void Execute()
    {
        foreach (GameObject obj in objectsDestroyedAfterSelected)
        {
            Destroy(obj);
        }
        sceneSwitcher.Switch(nextSceneNumber);
    }
}
