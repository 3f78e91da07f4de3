/*
 * Shows one line of text in a dialog box with its tail placed beside the text, then removes the
 * box once the window waits for input.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneShotEffectDialogController : MonoBehaviour
{
    public string dialogText;
    public GameObject sippo;
    public float liveTime;

    private TextWindowController textWindowController;
	// Use this for initialization
	void Start ()
    {
        textWindowController = this.GetComponentInChildren<TextWindowController>();
        textWindowController.AddText(dialogText ,"");
		// Tail sits 16 units right of the text width and 14 below the box.
		sippo.transform.position = new Vector3(transform.position.x + this.GetComponentInChildren<Text>().rectTransform.sizeDelta.x + 16 ,transform.position.y-14,0);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (textWindowController.IsWaitingInput() && liveTime > 0)
        {
            
            foreach (Transform tf in gameObject.transform)
            {
                Object.Destroy(tf.gameObject, liveTime);
            }
            Object.Destroy(this.gameObject, liveTime);
            // Marks destruction as scheduled so it runs once; liveTime of zero or less never
            // schedules it.
            liveTime = -1;
        }

    }
}
