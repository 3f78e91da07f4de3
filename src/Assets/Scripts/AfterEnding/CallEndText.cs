/*
 * Reveals a serialized end-text object by activating it whenever Call is invoked.
 */
using UnityEngine;

public class CallEndText : MonoBehaviour
{
    [SerializeField] GameObject EndText;

    public void Call()
    {
        EndText.SetActive(true);
    }
}
