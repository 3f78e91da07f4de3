/*
 * Renders the camera image through an outline material and passes it _PixelSize, the UV size of
 * one world unit derived from the orthographic camera's height.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PostEffectOutlinedObjects : MonoBehaviour
{
    [SerializeField] Material _outlineMaterial;

    void OnRenderImage(RenderTexture source, RenderTexture dest)
    {
        // Pixels per world unit: for example, a 1080-pixel-high screen with orthographic size 5
        // gives 108.
        float pixelNumOfCanvasHeight = Screen.height / (GetComponent<Camera>().orthographicSize * 2);
        _outlineMaterial.SetVector("_PixelSize", new Vector4(1.0f / Screen.width * pixelNumOfCanvasHeight, 1.0f / Screen.height * pixelNumOfCanvasHeight, 0, 0));
        Graphics.Blit(source, dest, _outlineMaterial);
    }
}
