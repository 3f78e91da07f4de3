/*
 * Keeps a UI Image on the mouse by copying the screen-space mouse position into its transform
 * every frame; Activate snaps it there at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorTracker : MonoBehaviour
{
    private Image image;

    private void Awake(){
        Debug.Log("awake");
        image = this.GetComponent<Image>();
    }
 
    void Start()
    {
        
    }
 
    void Update()
    {
        Track();
    }
    public void SetSprite(Sprite sprite)
    {
        image.sprite = sprite;
    }
    private void Track()
    {
        // マウスのスクリーン座標を取得
        Vector3 mousePos = Input.mousePosition;
 
        // マウスの位置に追従する
        transform.position = mousePos;
    }
    public void Activate()
    {
        Track();
    }
}
