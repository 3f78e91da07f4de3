using UnityEngine;

public class LookPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    Transform cameraTransform;
    void Start()
    {
        cameraTransform = GameObject.Find("3D Camera").transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.rotation = cameraTransform.rotation;
    }
}
