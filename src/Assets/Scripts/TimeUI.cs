using UnityEngine;
using UnityEngine.UI;

public class TimeUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ChangeRemainTime(int newRemainTime)
    {
        GetComponent<Text>().text = newRemainTime + "分";
    }
}
