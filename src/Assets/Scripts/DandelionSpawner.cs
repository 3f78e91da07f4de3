/*
 * Scatters 60 dandelion prefab copies at random points in a band above this object, one every 0.02
 * s, and greys roughly a third of them. The work runs in one coroutine started from Start.
 */
using UnityEngine;
using System.Collections;

public class DandelionSpawner : MonoBehaviour
{
    public GameObject dandelion;
    private const float intervalTime = 0.02f;
    private const int numberDandelion = 60;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnDandelionWithInterval(intervalTime));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator SpawnDandelionWithInterval(float interval)
    {
        for(int i=0; i<numberDandelion; i++)
        {
            // The integer overload of Random.Range excludes its max, so the x offset is -240..239
            // and the y offset is 255..289 whole units.
            float x = Random.Range(-240, 240) + transform.position.x;
            float y = Random.Range(255, 290) + transform.position.y;
            GameObject dande = Instantiate(dandelion, new Vector3(x, y), transform.rotation, transform);
            // Random.value lies in [0,1], so about 35% of copies get the muted tint and the rest
            // keep the prefab color.
            if(Random.value > 0.65f)
            {
                dande.GetComponent<SpriteRenderer>().color = new Color(0.7f,0.65f,0.6f);                
            }
            yield return new WaitForSeconds(interval);
        }
    }
}
