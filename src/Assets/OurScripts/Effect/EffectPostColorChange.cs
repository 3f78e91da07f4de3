/*
 * Effect that sets a hue, saturation, value and gamma filter on the shared PostEffect from four
 * numbers, or turns the filter off with the single argument "停止".
 */
using UnityEngine;

public class EffectPostColorChange : Effect
{
	private float _hue;
    private float _sat;
    private float _val;
    private float _gamma;
	bool enabled = true;

	public static PostEffect mainCameraEffect;

    public EffectPostColorChange(string[] variables)
        : base(variables)
    {
        if (variables.Length == 1 && variables[0] == "停止")
        {
			enabled = false;
            return;
        }
		else if (variables.Length != 4)
        {
            Debug.LogError("variable size is invalid(EffectPostColorChange)");
            return;
        }
        if (float.TryParse(variables[0], out _hue)
			&& float.TryParse(variables[1], out _sat)
			&& float.TryParse(variables[2], out _val)
			&& float.TryParse(variables[3], out _gamma)
		)
        {
            return;
        }
        Debug.LogError("variables are invalid(EffectPostColorChange)");
    }


    public override void Execute()
    {
		// When stopped the filter is disabled with 0 for hue, saturation and value and 1 for
		// gamma.
		if(enabled) mainCameraEffect.SetFilter(true,_hue,_sat,_val,_gamma);
		else mainCameraEffect.SetFilter(false,0,0,0,1);
    }
}
