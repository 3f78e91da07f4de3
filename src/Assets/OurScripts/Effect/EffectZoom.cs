/*
 * Zooms the shared orthographic camera by a rate argument.
 */
using UnityEngine;

public class EffectZoom : Effect
{
	public static Camera camera;

    private float zoomRate;

    public EffectZoom(string[] variables)
        : base(variables)
    {
        if (variables.Length != 1)
        {
            Debug.LogError("variable size is invalid(EffectZoom)");
            return;
        }
        if (!float.TryParse(variables[0], out zoomRate))
            Debug.LogError("variables are invalid(EffectZoom)");		
    }


    /// <summary>
    /// Size is 135 divided by the rate: rate 2 gives 67.5, showing half the height that rate 1
    /// does.
    /// </summary>
    public override void Execute()
    {
		//change camera size
		camera.orthographicSize = 135 / zoomRate;
    }
}
