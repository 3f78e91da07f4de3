using UnityEngine;

public class RoomMovableObject : MonoBehaviour
{
    public static Camera objectCamera;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnDrag()
    {
        Debug.Log("Drag");
        Vector3 tmpPos = Input.mousePosition;

        tmpPos.z = 10;
        transform.position = objectCamera.ScreenToWorldPoint(tmpPos);
    }
}
