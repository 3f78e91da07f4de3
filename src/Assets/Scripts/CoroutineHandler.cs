/*
 * Lets code without a MonoBehaviour of its own run coroutines: StartStaticCoroutine hands them to
 * a lazily created singleton whose GameObject survives scene loads.
 */
using UnityEngine;
using System.Collections;

public class CoroutineHandler : MonoBehaviour
{
    protected static CoroutineHandler m_Instance;
    public static CoroutineHandler instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject singletonObject = new GameObject("CoroutineHandler");
                DontDestroyOnLoad(singletonObject);
                m_Instance = singletonObject.AddComponent<CoroutineHandler>();
            }
            return m_Instance;
        }
    }

    public void OnDisable()
    {
        // Disabling any instance destroys the singleton's object, so the next access to instance
        // creates a fresh one.
        if (m_Instance)
        {
            Destroy(m_Instance.gameObject);
        }
    }

    public static Coroutine StartStaticCoroutine(IEnumerator coroutine)
    {
        return instance.StartCoroutine(coroutine);
    }
}
