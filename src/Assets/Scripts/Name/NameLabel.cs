/*
 * Writes the name into this object's Text, and makes the parent Image fully transparent for an
 * empty name and opaque otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameLabel : NameReceiveObject
{
    public override void SetName(string text)
    {
        gameObject.GetComponent<Text>().text = text;
        if(text == "")
        {
            GetComponentInParent<Image>().color = new Color(1, 1, 1, 0);
        }
        else
        {
            GetComponentInParent<Image>().color = new Color(1, 1, 1, 1);
        }
    }
}
