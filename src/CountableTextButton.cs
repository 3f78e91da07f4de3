/*
 * Shows the lines of a text resource one per click through the shared text system. It stops
 * advancing on the last line, and the shared lock disables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountableTextButton : MonoBehaviour
{
    int count = 0;
    /// <summary>
    /// Static, so every instance uses the same text system and waiter; this class never assigns
    /// them.
    /// </summary>
    public static ConviniTextSystem conviniTextSystem;
    public static Waiter waiter;
    public static bool clickUnabled = false;
    private string[] textsToShow;
    public string textFileName;
    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        clickUnabled = false;

        LoadFile();
    }

    void LoadFile()
    {
        string path = "Texts/RouteAri/CountableButtonTexts/" + textFileName;
        // If no text asset exists at this path, `Resources.Load` yields null and `ToString`
        // throws.
        string file = (Resources.Load(path) as TextAsset).ToString();
        // One entry per line; a trailing newline leaves an empty final entry.
        textsToShow = file.Split('\n');
    }

    // Update is called once per frame
    void Update()
    {
        if (clickUnabled)
        {
            this.GetComponent<Button>().interactable = false;
            this.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            this.GetComponent<Button>().interactable = true;
            this.GetComponent<Image>().raycastTarget = true;
        }
    }
    public void OnClick()
    {
        if (waiter.isWaiting || clickUnabled) return;
        AudioController.PlaySE("決定2");
        conviniTextSystem.SetNewText(textsToShow[count]);
        // Stops at the last index: with 3 lines, clicks show 0, 1, 2, 2, 2.
        if(count<textsToShow.Length-1)
            count++;
    }
}
