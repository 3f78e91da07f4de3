/*
 * Base for components that react to a speaker name through SetName.
 */
using UnityEngine;

public abstract class NameReceiveObject : MonoBehaviour
{
    public abstract void SetName(string text);
}
