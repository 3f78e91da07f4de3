using UnityEngine;

public class RoomInitializer : MonoBehaviour
{
    public Camera objectCamera;

    // Start is called before the first frame update
    void Start()
    {
        RoomMovableObject.objectCamera = objectCamera;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
