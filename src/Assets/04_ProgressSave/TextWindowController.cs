/*
 * Types queued strings into a UI Text one visible character every intervalFrame frames, treating
 * Unity rich-text tags as single steps. AddText enqueues a string. Update dequeues it when nothing
 * is being revealed and parses its tags with CheckTags. On each tick it rebuilds the visible
 * prefix and appends closing tags for any tag still open, so the partial text keeps its
 * formatting. SwitchTextRemainState flips between revealing and idle, and the child cursor blinks
 * only while idle; ShowAll jumps straight to the full string.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class TextWindowController : MonoBehaviour
{
    private string currentText;
    private string currentTextAll;
    /// <summary>
    /// One entry per opening tag: the name, the text between the name and '&gt;' (such as
    /// "=orange"), the index of '&lt;', and the index of the matching "&lt;/name", or -1 if there
    /// is none.
    /// </summary>
    private List<(string,string,int,int)> currentTextTags;
    private int currentPos;
    private Queue<string> textsToShow;
    /// <summary>
    /// True while a string is being revealed; Update only dequeues the next string when this is
    /// false.
    /// </summary>
    private bool textRemain;
    private Text textOnWindow;
    private CursorWait cursor;
    public NameReceiveObject nameReceiveObject;
    public int intervalFrame;
    private int frameCount;

    void Awake()
    {
        this.currentText = "";
        this.currentPos = 0;
        this.textsToShow = new Queue<string>();
        this.textRemain = false;
        this.frameCount = 0;

        this.textOnWindow = gameObject.GetComponent<Text>();
        this.cursor = gameObject.GetComponentInChildren<CursorWait>();
    }

    public void Reset()
    {
        this.currentText = "";
        this.currentPos = 0;
        this.textsToShow = new Queue<string>();
        this.textRemain = false;
        this.frameCount = 0;
    }

    void Update()
    {
        if (textRemain)
        {
            // AddText appended one space, so stopping at Length - 1 leaves that trailing space
            // unrevealed, and reaching it ends the reveal.
            if (currentPos == currentTextAll.Length - 1)
            {
                SwitchTextRemainState();
                return;
            }
            if (IsShowCount())
            {
                int add = 0;
                // The visible text is rebuilt from scratch each tick, so the closing tags appended
                // on the previous tick are dropped here.
                currentText = currentTextAll.Substring(0, currentPos);

                bool changed = false;
                foreach ((string tag, string option, int startIdx, int endIdx) in currentTextTags)
                {
                    // A whole tag is added in one step so it never shows half-written; for
                    // "<color=orange>", tag "color" and option "=orange" give 2 + 5 + 7 = 14
                    // characters, and "</color>" gives 3 + 5 = 8.
                    if(startIdx == currentPos)
                    {
                        currentText += currentTextAll.Substring(startIdx, 2 + tag.Length + option.Length);
                        add += 2 + tag.Length + option.Length;
                        changed = true;
                    }
                    else if(endIdx == currentPos)
                    {
                        currentText += currentTextAll.Substring(endIdx, 3 + tag.Length);
                        add += 3 + tag.Length;
                        changed = true;
                    }
                }
                if (!changed)
                {
                    // No tag was added, so currentText.Length equals currentPos and this appends
                    // the next visible character.
                    currentText += currentTextAll[currentText.Length].ToString();
                    add++;
                }

                // Tags spanning the current position are closed in reverse order of their start so
                // nested tags close innermost first; the second Reverse restores the list for the
                // next tick.
                currentTextTags.Reverse();
                foreach ((string tag, string option, int startIdx, int endIdx) in currentTextTags)
                {
                    if(startIdx <= currentPos && endIdx > currentPos)
                    {
                        currentText += currentTextAll.Substring(endIdx, 3 + tag.Length);
                    }
                }
                currentTextTags.Reverse();

                currentPos += add;
                
                textOnWindow.text = currentText;
            }
        }
        else if (textsToShow.Count != 0)
        {
            currentTextAll = textsToShow.Dequeue();
            currentTextTags = CheckTags(currentTextAll);
            currentText = "";
            currentPos = 0;
            SwitchTextRemainState();
            ResetShowCount();
        }
    }

    public void EraseText()
    {
        textOnWindow.text = "";
        if(nameReceiveObject != null)
            nameReceiveObject.SetName("");
    }

    /// <summary>
    /// For each '&lt;' not followed by '/', reads the name up to a space, '=' or '&gt;', then the
    /// option up to '&gt;'.
    /// </summary>
    private List<(string, string, int, int)> CheckTags(string text)
    {
        List<(string, string, int, int)> ret = new List<(string, string, int, int)>();
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '<' && text[i + 1] != '/')
            {
                int j = 1;
                string tag = "";
                while (text[i + j] != ' ' && text[i + j] != '=' && text[i + j] != '>')
                {
                    tag += text[i + j];
                    j++;
                }
                string option = "";
                while (text[i + j] != '>')
                {
                    option += text[i + j];
                    j++;
                }

                // Searches from the opening '<' for "</" plus the name; a -1 result never equals a
                // position in Update.
                int aimEndIdx = text.IndexOf("</" + tag, i);
                ret.Add((tag, option, i, aimEndIdx));
            }
        }

        return ret;
    }

    /* Controls */

    public bool IsWaitingInput()
    {
        // True while a string is still being typed out, false while idle.
        return textRemain;
    }

    public bool HaveTextsToShow()
    {
        if (textsToShow.Count != 0)
            return true;
        else
            return false;
    }

    public void ShowAll()
    {
        if (textRemain)
        {
            // Shows the full string, including tags and the trailing space, and ends the reveal;
            // does nothing while idle.
            currentText = currentTextAll;
            textOnWindow.text = currentText;
            SwitchTextRemainState();
        }
    }

    public void AddText(string text, string nameToChange)
    {
        // This extra space is the character Update never reveals, which marks the end of typing.
        textsToShow.Enqueue(text + " ");
        if (nameReceiveObject != null)
            nameReceiveObject.SetName(nameToChange);
    }

    /* Implementation */

    private bool IsShowCount()
    {
        // With intervalFrame 3, frameCount runs 1, 2, 0, so this returns true on every third call;
        // intervalFrame must not be 0.
        frameCount = (frameCount + 1) % intervalFrame;
        return frameCount == 0;
    }

    private void ResetShowCount()
    {
        frameCount = 0;
    }

    private void SwitchTextRemainState()
    {
        textRemain = !textRemain;

        if (cursor != null)
            cursor.SwitchBlinkState(!textRemain);
    }
}
