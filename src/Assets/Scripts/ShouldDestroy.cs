/*
 * Destroys its own GameObject when CallDestroy is invoked.
 */
using UnityEngine;
public class ShouldDestroy : MonoBehaviour
{
    public void CallDestroy()
    {
        Destroy(this.gameObject);
    }
}
