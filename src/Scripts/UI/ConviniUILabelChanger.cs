/*
 * Holds references to five UI text fields, each assigned in the inspector, and overwrites one
 * field's text per setter call. Each setter replaces the text directly, with no formatting. A
 * field left unassigned makes its setter throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConviniUILabelChanger : MonoBehaviour
{
    [SerializeField] private Text energyLabel;
    [SerializeField] private Text incrementLabel;
    [SerializeField] private Text timeLabel;
    [SerializeField] private Text treasureLogo;
    [SerializeField] private Text treasureRank;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeEnergyLabel(string newLabel)
    {
        energyLabel.text = newLabel;
    }
    public void ChangeIncrementLabel(string newLabel)
    {
        incrementLabel.text = newLabel;
    }
    public void ChangeTimeLabel(string newLabel)
    {
        timeLabel.text = newLabel;           
    }
    public void ChangeTreasureLogo(string newLabel)
    {
        treasureLogo.text = newLabel;
    }
    public void ChangeTreasureRank(string newLabel)
    {
        treasureRank.text = newLabel;
    }
}
