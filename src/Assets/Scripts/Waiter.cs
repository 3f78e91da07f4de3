using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Waiter : MonoBehaviour
{
    public bool isWaiting;

    // Start is called before the first frame update
    void Start()
    {
        isWaiting = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public bool Wait(float t)
    {
        if (isWaiting)
        {
            Debug.LogError("Waiting conflict!");
            return false;
        }

        StartCoroutine(WaitCoroutine(t));
        return true;
    }

    IEnumerator WaitCoroutine(float t)
    {
        isWaiting = true;
        yield return new WaitForSeconds(t);
        isWaiting = false;
    }

}
