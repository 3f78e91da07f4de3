/*
 * Command that pops up a timed speech box or clears every box made so far. The constructor parses
 * a six-part argument list, or a lone "0" in the first slot for clear mode, and Execute spawns the
 * box from the static prefab and parent, which must be set beforehand, handing text and lifetime
 * to its controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommandTextOneShot : Command
{
    private readonly string textToChange = "";
    private bool eraseAll;	
	private float posX;
	private float posY;
	private float width;
	private float destroyTime;
	private static readonly Dictionary<string, string> nameTable = new Dictionary<string, string>()
	{
			{"n", ""},
			{"r", "二階堂 冷"},
			{"h", "華屋敷 香織"},
			{"a", "ヒメコ＝アリ"},
			{"m", "安堂 紬"},
			{"y", "やっこ"},
			{"s", "謎の石"},
			{"A", "有沢\u3000姫子"},
	};

	public static GameObject dialogBoxPrefab;
	public static Transform dialogBoxParent;

	/// <summary>
	/// Static, so one clear command removes boxes spawned by any earlier instance.
	/// </summary>
	private static List<GameObject> currentDialogBoxes = new List<GameObject>();
 
    public CommandTextOneShot(string[] variables)
        : base(variables)
    {
        if(variables[0] == "0"){
            eraseAll = true;
            return;
        }
        // Expects slot 0, text, x, y, width and lifetime; on a wrong count the text stays empty
        // and the numbers stay zero.
        if (variables.Length != 6)
        {
            Debug.LogError("variable size is invalid(CommandTextOneShot)");
            return;
        }

        textToChange = variables[1];

        if (!float.TryParse(variables[2], out posX) || 
		!float.TryParse(variables[3], out posY) || 
		!float.TryParse(variables[4], out width) ||
		!float.TryParse(variables[5], out destroyTime)) Debug.LogError("variables are invalid (CommandTextOneShot)");

        
    }

    public override void Execute()
    {
		if(eraseAll){
            foreach(var d in currentDialogBoxes){
                if(d != null) Object.Destroy(d);
            }
            currentDialogBoxes = new List<GameObject>();
            return;
        }
		// Coordinates are doubled, so x=10 places the box at 20.
		GameObject dialog = Object.Instantiate(dialogBoxPrefab,new Vector3(posX*2,posY*2,0),Quaternion.Euler(0,0,0),dialogBoxParent);
        OneShotEffectDialogController oneShotController = dialog.GetComponent<OneShotEffectDialogController>();
		oneShotController.dialogText = textToChange;
        oneShotController.liveTime = destroyTime;
        dialog.GetComponentInChildren<Text>().rectTransform.sizeDelta = new Vector2(width,11);
        currentDialogBoxes.Add(dialog);
    }
}
