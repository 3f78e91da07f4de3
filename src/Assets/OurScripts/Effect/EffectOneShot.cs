/*
 * Effect that plays a named one-shot effect through EffectController.DoEffect, taking exactly one
 * argument, the effect name.
 */
using UnityEngine;

public class EffectOneShot : Effect
{
    private readonly string effectName;

  
    public EffectOneShot(string[] variables)
        : base(variables)
    {
        if (variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(EffectOneshot)");
            return;
        }
        effectName = variables[0];
    }


    public override void Execute()
    {
        EffectController.DoEffect(effectName);
    }
}
