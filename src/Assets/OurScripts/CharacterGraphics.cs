/*
 * Drives a character's on-screen look: a body sprite on this object and a face sprite on a child,
 * both tinted by one stored color that each color change writes to both renderers. Awake must run
 * before the other calls, since it finds the renderers and then resets the character to invisible
 * at the origin.
 */
using UnityEngine;

public class CharacterGraphics : MonoBehaviour
{
    private SpriteRenderer bodyRenderer;
    private SpriteRenderer faceRenderer;
	public int currentBodyNumber {get; private set;}
	public int currentFaceNumber {get; private set;}
    public Sprite[] BodySprites;
    public Sprite[] FaceSprites;
	
	public Color ColorRenderers {get;private set;}
    

    private void Awake()
    {
        bodyRenderer = this.GetComponent<SpriteRenderer>();

        // If several children carry a SpriteRenderer, the last one found becomes the face.
        foreach (Transform face in transform)
        {
            if (face.GetComponent<SpriteRenderer>() != null) faceRenderer = face.GetComponent<SpriteRenderer>();
        }

        Reset();
    }

    public void Reset()
    {
        Erase();
        ChangePosition(new Vector2(0, 0));
    }

    private void Update()
    {
    }

    public void ChangeBody(int number)
    {
        bodyRenderer.sprite = BodySprites[number];
        currentBodyNumber = number;
    }

    public void ChangeFace(int number)
    {
        faceRenderer.sprite = FaceSprites[number];
        currentFaceNumber = number;
    }

    public void ChangePosition(Vector2 position)
    {
        this.transform.position = position;
    }

    public void ChangeColor(Color color)
    {
        ColorRenderers = color;
        ApplyColors();
    }

    public void Show()
    {
        ChangeColor(new Color(1f, 1f, 1f, 1f));
    }
    public void Erase()
    {
        ChangeColor(new Color(1f, 1f, 1f, 0f));
    }
    /// <summary>
    /// Adds per channel to the stored color, e.g. after Erase gives (1,1,1,0), adding (0,0,0,0.25)
    /// gives alpha 0.25.
    /// </summary>
    public void AddColor(Color color)
    {
        ColorRenderers += color;
        ApplyColors();
    }

    private void ApplyColors()
    {
        bodyRenderer.color = ColorRenderers;
        faceRenderer.color = ColorRenderers;
    }
}
