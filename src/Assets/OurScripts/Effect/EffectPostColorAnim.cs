/*
 * Effect that starts a hue and gamma animation on the shared PostEffect from two speed arguments,
 * or stops it when given the single argument "停止".
 */
using UnityEngine;

public class EffectPostColorAnim : Effect
{
	private float _huespeed;
	private float _gammaspeed;
	bool enabled = true;

	public static PostEffect mainCameraEffect;

    public EffectPostColorAnim(string[] variables)
        : base(variables)
    {
        if (variables.Length == 1 && variables[0] == "停止")
        {
			enabled = false;
            return;
        }
		else if (variables.Length != 2)
        {
            Debug.LogError("variable size is invalid(EffectPostColorAnim)");
            return;
        }
        // Both parses must succeed to return quietly; otherwise an error is logged and failed
        // values stay 0.
        if (float.TryParse(variables[0], out _huespeed) )
        {
			if (float.TryParse(variables[1], out _gammaspeed)){
            	return;
        	}
		}
        Debug.LogError("variables are invalid(EffectPostColorAnim)");
    }


    public override void Execute()
    {
		if(enabled)mainCameraEffect.SetFilterAnimation(_huespeed,_gammaspeed);
		else mainCameraEffect.SetFilterAnimation(0,0);
    }
}
