/*
 * Makes a treasure label react to hover and click. TreasureListUI configures each instance right
 * after instantiating it, giving it a description, an optional icon, and a scene number (SetLink)
 * or a dialog text (SetDialogText). OnClick then switches to the adventure scene or hands the
 * dialog to the shared text system. Hovering spawns a description panel under the cursor tracker,
 * which is removed on exit or when the label is destroyed. The static references are shared by
 * every label and must be assigned before any hover or click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TreasureTextButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public static ConviniTextSystem conviniTextSystem;

    public static Waiter waiter;

    public static CursorTracker cursorTracker;

    public static GameObject descriptionObj;

    public static Sprite iconSpecific;

    GameObject descriptionClone;
    
    int sceneNumberToSwitch;

    Text colorChangeTarget;

    string dialogText;
    bool dialogSet;

    string descriptionText;

    /// <summary>
    /// Shared by every label; Update applies it to the Button and Text each frame, and OnClick
    /// checks it as well.
    /// </summary>
    public static bool clickUnabled = false;

    void Awake()
    {
        colorChangeTarget = GetComponent<Text>();
        // -1 means no scene, which lets OnClick fall through to the dialog branch.
        sceneNumberToSwitch = -1;
        dialogSet = false;
    }

    private void Update()
    {
        if(clickUnabled)
        {
            GetComponent<Button>().interactable = false;
            GetComponent<Text>().raycastTarget = false;
        }
        else
        {
            GetComponent<Button>().interactable = true;
            GetComponent<Text>().raycastTarget = true;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Parented to the cursor tracker so the panel follows the pointer rather than the label.
        descriptionClone = Instantiate(descriptionObj, cursorTracker.transform);
        descriptionClone.GetComponentInChildren<Text>().text = descriptionText;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Destroy(descriptionClone);
    }

    void OnDestroy()
    {
        // Also removes the panel if the label is destroyed while hovered, as when UpdateUI
        // rebuilds the list.
        Destroy(descriptionClone);
    }

    public void SetLink(int sceneNumber)
    {
        sceneNumberToSwitch = sceneNumber;
    }

    public void SetDialogText(string text)
    {
        dialogText = text;
        dialogSet = true;
    }

    public void SetDescriptionText(string text)
    {
        descriptionText = text;
    }

    public void SetSpecific()
    {
        GetComponent<ShowIconOnMouseOver>().icon = iconSpecific;
    }


    public void OnClick()
    {
        // Blocked clicks return before the sound plays, so they stay silent while a Waiter delay
        // runs or clicks are disabled.
        if (waiter.isWaiting) { return; }
        if (clickUnabled) { return; }
        AudioController.PlaySE("決定2");
        // A scene number takes priority over a dialog text; with neither set, the click only plays
        // the sound.
        if(sceneNumberToSwitch != -1)
        {
            PartSwitcher.SwitchToAdventurePartWithFade(sceneNumberToSwitch);
        }
        else if (dialogSet)
        {
            conviniTextSystem.SetNewText(dialogText);
        }
    }

    public void InvokeIncreaseEvent()
    {
        StartCoroutine(IncreaseEffect());
    }

    public void InvokeDecreaseEvent()
    {
        StartCoroutine(DecreaseEffect());
    }

    IEnumerator IncreaseEffect()
    {
        var colorToChange = new Color(1, 0.8f, 0.4f);
        // Each frame's step is a fifth of the gap from white: for (1, 0.8, 0.4) it is (0, -0.04,
        // -0.12), with alpha unchanged.
        Color colorChangeSpeed = (colorToChange - new Color(1, 1, 1)) / 5;

        float direction = 1;
        // 20 frames in four legs of 5: toward the target, back to white, toward the target again,
        // back to white. Every fifth frame snaps to the exact end color so float error does not
        // build up, and the effect ends on white.
        for(int i = 0; i < 4 * 5; i++)
        {
            colorChangeTarget.color += direction*colorChangeSpeed;
            if ((i+1) % 5 == 0)
            {
                if (direction > 0) {
                    colorChangeTarget.color = colorToChange;
                }
                else
                {
                    colorChangeTarget.color = new Color(1,1,1);
                }

                direction *= -1;
            }

            yield return null;
        }
    }

    IEnumerator DecreaseEffect()
    {
        // Same four-leg pattern as IncreaseEffect with a different target, stepping (-0.12, -0.2,
        // 0) per frame.
        var colorToChange = new Color(0.4f, 0f, 1);
        Color colorChangeSpeed = (colorToChange - new Color(1, 1, 1)) / 5;

        float direction = 1;
        for (int i = 0; i < 4 * 5; i++)
        {
            colorChangeTarget.color += direction * colorChangeSpeed;
            if ((i + 1) % 5 == 0)
            {
                if (direction > 0)
                {
                    colorChangeTarget.color = colorToChange;
                }
                else
                {
                    colorChangeTarget.color = new Color(1, 1, 1);
                }

                direction *= -1;
            }

            yield return null;
        }
    }

}
