using UnityEngine;

public class CreditButton : MonoBehaviour
{
    public GameObject creditCanvas;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        if (creditCanvas.activeSelf)
        {
            creditCanvas.SetActive(false);
        }
        else
        {
            creditCanvas.SetActive(true);
        }
    }
}
