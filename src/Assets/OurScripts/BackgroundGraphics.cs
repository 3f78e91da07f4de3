/*
 * Shows one background sprite on the attached SpriteRenderer, switching among the
 * BackGroundSprites array, shifting it, and hiding or showing it by alpha while keeping the tint
 * read in Awake.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class BackgroundGraphics : MonoBehaviour
{
    private SpriteRenderer sprite;
    public Sprite[] BackGroundSprites;
	public int graphicsIdx{get;private set;}

    private Color colorOrig;

    private void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        // Erase and Show rebuild the color from this RGB, so they drop any tint set by
        // ChangeColor.
        colorOrig = this.sprite.color;
    }

    public void Reset(){
        ChangeImage(0);
        graphicsIdx = 0;
    }

    private void Update(){
        
    }

    public void Move(Vector2 diff){
         transform.position = new Vector3(transform.position.x + diff.x, transform.position.y + diff.y, transform.position.z);
    }

    public void Erase()
    {
		sprite.color = new Color(colorOrig.r, colorOrig.g, colorOrig.b, 0);
    }
    public void Show()
    {
		sprite.color = new Color(colorOrig.r, colorOrig.g, colorOrig.b, 1);
    }
    public void ChangeImage(int imageIdx)
    {
        sprite.sprite = BackGroundSprites[imageIdx];
		graphicsIdx = imageIdx;
    }

    public void ChangeColor(Color target){
		sprite.color = target;
	}
}
