/*
 * Shows a given sprite through one shared cursor tracker while the pointer is over this UI
 * element, and hides it on exit or when the element is destroyed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShowIconOnMouseOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Sprite icon;
    public static CursorTracker cursorTracker;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The static tracker must be assigned before any pointer enters, since only OnDestroy
        // checks it for null.
        cursorTracker.gameObject.SetActive(true);
        cursorTracker.Activate();
        cursorTracker.SetSprite(icon);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        cursorTracker.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (cursorTracker != null) cursorTracker.gameObject.SetActive(false);
    }
}
