/*
 * Renders a five-slot gauge after a label. Filled squares count up as the stored count drops, and
 * each setter redraws the text at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountUI : MonoBehaviour
{
    Text textToChange;
    string labeltext;
    int count;
    // Start is called before the first frame update
    void Start()
    {
        textToChange = this.GetComponent<Text>(); 
        // `SetLabel` redraws while count is still 0, briefly showing five filled squares before
        // `SetCount(5)`.
        SetLabel("回復まで");
        SetCount(5);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetCount(int newCount)
    {
        count = newCount;
        UpdateCount();
    }

    public void UpdateCount()
    {
        string countString = "";
        // Expects a count from 0 to 5: count 2 gives "■■■□□". A count of 6 makes `5 - count`
        // negative, and the string constructor throws `ArgumentOutOfRangeException`.
        countString += new string('■', 5 - count);
        countString += new string('□', count);
        textToChange.text = labeltext + "　" + countString;
    }

    public void SetLabel(string newLabel)
    {
        labeltext = newLabel;
        UpdateCount();
    }
}
