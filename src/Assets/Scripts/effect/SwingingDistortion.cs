/*
 * Sweeps the level of an AudioDistortionFilter, added to this object in Start and destroyed in
 * OnDestroy, back and forth between 0.2 and 0.6 at 0.1 per second.
 */
using UnityEngine;

public class SwingingDistortion : MonoBehaviour
{
    private float sign = 1;
    private AudioDistortionFilter filter;
    private const float maxDistortion = 0.6f;
    private const float minDistortion = 0.2f;
    private const float distortionChangeSpeed = 0.1f;
    private float currentDistortion;


    // Start is called before the first frame update
    void Start()
    {   
        gameObject.AddComponent(typeof(AudioDistortionFilter));
        filter = gameObject.GetComponent<AudioDistortionFilter>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // The level starts at 0, so the first rise to 0.6 takes 6 seconds; after that, each sweep
        // across the 0.4 range takes 4 seconds.
        currentDistortion += sign * distortionChangeSpeed * Time.deltaTime;

        if(sign > 0 && currentDistortion > maxDistortion )
        {
            sign = -1;
            currentDistortion = maxDistortion;
        }
        else if(sign < 0 && currentDistortion < minDistortion )
        {
            sign = 1;
            currentDistortion = minDistortion;
        }

        filter.distortionLevel = currentDistortion;
    }

    void OnDestroy()
    {
        Destroy(filter);
    }
}
