using UnityEngine;

public class AppInitializer : MonoBehaviour
{
    static bool firstAwake = true;

    public GameObject cautionCanvasObj;

    void Awake()
    {
        AudioController.Reset();
        EffectController.Reset();

        if (!firstAwake)
        {
            cautionCanvasObj.SetActive(false);
        }
        firstAwake = false;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
