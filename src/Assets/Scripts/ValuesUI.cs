/*
 * Displays two integer values, and whenever one changes, spawns a floating text under that label
 * showing the signed difference in orange rich text. Each value keeps its previous number so the
 * next call can compute the delta.
 */
using UnityEngine;
using UnityEngine.UI;

public class ValuesUI : MonoBehaviour
{
    public Text energyUI;
    public Text incrementUI;

    public GameObject floatingText;

    int energyValue;
    int incrementValue;

    // Start is called before the first frame update
    void Start()
    {
        // Both start at zero, so the first change shows the whole new value as its delta.
        energyValue = 0;
        incrementValue = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ChangeEnergyValue(int value)
    {
        energyUI.text = value.ToString();
        // An unchanged value only refreshes the label, with no floating text.
        if(value - energyValue != 0)
        {
            var floatingObj = Instantiate(floatingText, energyUI.transform);
            var desc = "<color=orange>";
            // Positive deltas get an explicit plus sign, and negative ones already carry their
            // minus from ToString; for example, 120 after 150 shows -30, and 150 after 120 shows
            // +30.
            desc += (value - energyValue) < 0 ? (value - energyValue).ToString() : "+" + (value - energyValue);
            desc += "</color>";
            floatingObj.GetComponent<Text>().text = desc;
        }

        energyValue = value;
    }

    public void ChangeIncrementValue(int value)
    {
        incrementUI.text = value.ToString();
        // Same delta display as for energy, tracked separately in incrementValue.
        if (value - incrementValue != 0)
        {
            var floatingObj = Instantiate(floatingText, incrementUI.transform);
            var desc = "<color=orange>";
            desc += (value - incrementValue) < 0 ? (value - incrementValue).ToString() : "+" + (value - incrementValue);
            desc += "</color>";
            floatingObj.GetComponent<Text>().text = desc;
        }
        incrementValue = value;
    }
}
