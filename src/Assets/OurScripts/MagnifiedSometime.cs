/*
 * Randomly doubles the object's scale: each unmagnified frame has about a 2% chance, and a hit
 * holds scale 2 for five frames.
 */
using UnityEngine;

public class MagnifiedSometime : MonoBehaviour
{
    const int magnifiedFrames = 4;
    private int framesRemain;

    void Start()
    {
    }

    void Update()
    {
        if(framesRemain > 0)
		{
			framesRemain--;
		}else
        {
			if(Random.value>0.98){
            	transform.localScale = new Vector3(2, 2, 2);
				framesRemain = magnifiedFrames;
			}else{
				transform.localScale = new Vector3(1, 1, 1);
			}
        }
    }
}
