/*
 * Static string helpers. VariablesStringToVariables splits a comma-separated string at commas
 * outside parentheses, and the TryParseVector methods read a parenthesized list of floats into a
 * Vector2, Vector3 or Vector4. The parsers log an error and return false at the first number that
 * fails to parse. On failure the out value keeps the components read so far.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Utilities
{

    //変更点:括弧の入れ子に対応
    public static string[] VariablesStringToVariables(string variablesString)
    {
        // Only commas at depth zero split, so "a, f(b,c), (1,2)" gives "a", "f(b,c)" and "(1,2)".
        var varList = new List<string>();
        int parenthesisDepth = 0;
        int head = 0;
        for (int chi = 0; chi < variablesString.Length; chi++)
        {
            if (variablesString[chi] == '(')
            {
                parenthesisDepth += 1;
            }
            else if (variablesString[chi] == ')')
            {
                parenthesisDepth -= 1;
            }
            else if (parenthesisDepth == 0 && variablesString[chi] == ',')
            {
                varList.Add(variablesString.Substring(head, chi - head));
                head = chi + 1;
            }
        }
        // Text after the last comma always becomes the final item, so "" yields one empty item and
        // "a," ends with an empty item.
        varList.Add(variablesString.Substring(head, variablesString.Length - head));

        string[] toReturn = varList.ToArray();

        // Removes the spaces left around each comma.
        for (int chi = 0; chi < toReturn.Length; chi++)
        {
            toReturn[chi] = toReturn[chi].Trim();
        }

        return toReturn;
    }

    public static bool TryParseVector2(string str, out Vector2 vec2)
    {
        var toReturn = new Vector2();

        // Set just past '('; each ',' or ')' parses the text from cursor up to that character.
        int cursor = 0;

        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] == '(')
            {
                cursor = i + 1;
            }
            else if (str[i] == ',')
            {
                // The comma fills x; float.TryParse with its default style accepts spaces around
                // the number.
                bool success = float.TryParse(str.Substring(cursor, i - cursor), out toReturn.x);
                if (!success)
                {
                    Debug.LogError("parsemiss(TryParseVector2)");
                    vec2 = toReturn;
                    return false;
                }
                cursor = i + 1;

            }
            else if (str[i] == ')')
            {
                // Example: "(1.5, -2)" gives x = 1.5 from "1.5" and y = -2 from " -2".
                bool success = float.TryParse(str.Substring(cursor, i - cursor), out toReturn.y);
                if (!success)
                {
                    Debug.LogError("parsemiss(TryParseVector2)");
                    vec2 = toReturn;
                    return false;
                }
            }
        }

        // Text with no comma or ')' parses nothing, yet still returns true with a zero vector.
        vec2 = toReturn;
        return true;
    }

    public static bool TryParseVector3(string str, out Vector3 vec3)
    {
        var toReturn = new Vector3();
        // Commas fill components in order through the indexer, and ')' always writes z: "(1,2,3)"
        // sets x = 1 and y = 2 at the commas and z = 3 at ')'.
        int index = 0;

        int cursor = 0;

        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] == '(')
            {
                cursor = i + 1;
            }
            else if (str[i] == ',')
            {
                bool success = float.TryParse(str.Substring(cursor, i - cursor), out float retv);
                if (!success)
                {
                    Debug.LogError("parsemiss(TryParseVector3)");
                    vec3 = toReturn;
                    return false;
                }
                toReturn[index] = retv;
                index += 1;
                cursor = i + 1;

            }
            else if (str[i] == ')')
            {
                bool success = float.TryParse(str.Substring(cursor, i - cursor), out toReturn.z);
                if (!success)
                {
                    Debug.LogError("parsemiss(TryParseVector3)");
                    vec3 = toReturn;
                    return false;
                }
            }
        }

        vec3 = toReturn;
        return true;
    }

    public static bool TryParseVector4(string str, out Vector4 vec4)
    {
        var toReturn = new Vector4();
        // As in TryParseVector3, commas fill x, y and z in turn, and ')' writes w: "(0,0,1,0.5)"
        // gives w = 0.5.
        int index = 0;

        int cursor = 0;

        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] == '(')
            {
                cursor = i + 1;
            }
            else if (str[i] == ',')
            {
                bool success = float.TryParse(str.Substring(cursor, i - cursor), out float retv);
                if (!success)
                {
                    Debug.LogError("parsemiss(TryParseVector4)");
                    vec4 = toReturn;
                    return false;
                }
                toReturn[index] = retv;
                index += 1;
                cursor = i + 1;

            }
            else if (str[i] == ')')
            {
                bool success = float.TryParse(str.Substring(cursor, i - cursor), out toReturn.w);
                if (!success)
                {
                    Debug.LogError("parsemiss(TryParseVector4)");
                    vec4 = toReturn;
                    return false;
                }
            }
        }

        vec4 = toReturn;
        return true;
    }
}
