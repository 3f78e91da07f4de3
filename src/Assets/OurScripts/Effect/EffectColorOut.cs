/*
 * Fades the shared PanelEffector to black or white at a given alpha over a given time; "noise" is
 * black with the panel's noise material on.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectColorOut : Effect
{
    private static readonly Dictionary<string, Color> colorTable = new Dictionary<string, Color>()
    {
        {"black", new Color(0, 0, 0)},
        {"white", new Color(1f, 1, 1)},
        {"noise", new Color(0, 0, 0)},
    };
    public static PanelEffector effector;

    private Color colorTarget;
    private float fadeTime;
    private bool noise;

    public EffectColorOut(string[] variables)
        : base(variables)
    {
        if (variables.Length != 3)
        {
            Debug.LogError("variable size is invalid(EffectColorOut)");
            return;
        }
        float alpha;
		// Invalid input leaves colorTarget as clear black.
		if (colorTable.ContainsKey(variables[0]) && float.TryParse(variables[1], out alpha)&& float.TryParse(variables[2], out fadeTime))
        {
            colorTarget = colorTable[variables[0]];
            colorTarget.a = alpha;

            noise = (variables[0] == "noise");
        }
    }


    public override void Execute()
    {
        effector.SetNoise(noise);
        // Passing colorTarget twice makes the RGB jump at once while only alpha fades from the
        // panel's current value.
        effector.ChangeColor(colorTarget, colorTarget, fadeTime);
    }
}
