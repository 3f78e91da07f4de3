/*
 * Keeps the object carrying this component alive across scene loads.
 */
using UnityEngine;

public class DontDestroyed : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
