/*
 * Spawns 30 copies of a dancer prefab one at a time under this object and tints each one from a
 * fixed palette. Only after all of them exist does it turn on every copy's Animator. Start
 * launches the single coroutine that runs this whole sequence.
 */
using UnityEngine;
using System.Collections;

public class DancerSpawner : MonoBehaviour
{
    public GameObject dancer;
    public Vector3 positionSpawn;
    /// <summary>
    /// The palette is cycled by spawn index: with 5 colors, dancer 7 gets colors[7%5], which is
    /// colors[2].
    /// </summary>
    private Color[] colors = {new Color(0f,0f,1f), new Color(1f,0.8f,0.15f), new Color(0.1f,1f,0.1f), new Color(1f,0.4f,0f), new Color(1f,0f,1f)};
    private const float intervalTime = 0.1f;
    private const float allTime = 3f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnDancerWithInterval(intervalTime));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator SpawnDancerWithInterval(float interval)
    {
        int numberDancer = 30;
        GameObject[] dancers = new GameObject[numberDancer];

        for (int i = 0; i < numberDancer; i++)
        {
            // The wait comes before each spawn, so the first dancer appears 0.1 s in and the 30th
            // after about 3 s.
            yield return new WaitForSeconds(interval);

            float x = positionSpawn.x + transform.position.x;
            float y = positionSpawn.y + transform.position.y;
            // The offset is added to this object's position, and z is 0 because only x and y are
            // passed. The copy is parented to this transform.
            GameObject danc = Instantiate(dancer, new Vector3(x, y), transform.rotation, transform);
            // The Animator stays off so no dancer starts early. The loop below enables all 30 in
            // the same frame, so they start together.
            danc.GetComponent<Animator>().enabled = false;
            danc.GetComponent<SpriteRenderer>().color = colors[i%colors.Length];
            dancers[i] = danc;
        }

        for(int i=0; i<numberDancer; i++)
            dancers[i].GetComponent<Animator>().enabled = true;
    }
}
