using UnityEngine;
using UnityEngine.UI;

public class DeleteWindowWhenEmpty : MonoBehaviour
{
    Text textInWindow;
    Image window;
    // Start is called before the first frame update
    void Start()
    {
        textInWindow = this.GetComponent<Text>();
        window = this.transform.parent.gameObject.GetComponent<Image>();
    }
    // Update is called once per frame
    void Update()
    {
        if (textInWindow.text == "")
        {
            window.color = new Color(1f, 1f, 1f, 0f);
        }
        else
        {
            window.color = new Color(1f, 1f, 1f, 1f);
        }
    }
}
