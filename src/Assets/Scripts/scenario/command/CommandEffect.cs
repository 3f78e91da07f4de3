/*
 * Scenario command that builds an Effect from text such as "zoom(...)" and runs it on Execute. The
 * name before the first parenthesis chooses the type from effectTable. The text inside is split
 * into arguments and passed to that type's constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandEffect : Command
{
    /// <summary>
    /// Each type here must have a public constructor taking a single string[].
    /// </summary>
    private static readonly Dictionary<string, System.Type> effectTable = new Dictionary<string, System.Type>
        {{"colorout",typeof(EffectColorOut)},
         {"shot",typeof(EffectOneShot)},
         {"colorchange",typeof(EffectPostColorChange)},
         {"coloranim",typeof(EffectPostColorAnim)},
         {"zoom",typeof(EffectZoom)}};
    private Effect effect;
    private string variablesString;

    public CommandEffect(string[] variables) : base(variables)
    {
        if(variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(CommandEffect)");
            return;
        }

        effect = CreateEffect(variables[0]);
    }

    private Effect CreateEffect(string effectString)
    {
        // 効果の切り分け //
        effectString.Trim();
        int i=0;
        string effectName = "";
        // The name is the text before the first '(', and the arguments are the rest minus its last
        // character. With no '(', the name stays empty, the lookup fails and null is returned.
        foreach(char c in effectString)
        {
            if(c == '(')
            {
                effectName = effectString.Substring(0,i).Trim();
                variablesString = effectString.Substring(i+1,effectString.Length-(i+1)).Trim();
                variablesString = variablesString.Remove(variablesString.Length-1);
                
                break;
            }
            i++;
        }

        // 効果の生成 //
        if(!effectTable.ContainsKey(effectName))
        {
            Debug.LogError("effect type is invalid: " + effectName + "(CommandEffect)");
            return null;
        }

        string[] variables = Utilities.VariablesStringToVariables(variablesString);
        
        // The argument array is wrapped in an object[], so Activator passes it as one string[]
        // parameter rather than spreading it.
        return (Effect)System.Activator.CreateInstance(effectTable[effectName], new object[]{variables});
    }

    public override void Execute()
    {
        effect.Execute();
    }
}
