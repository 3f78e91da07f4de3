/*
 * Blinks a "▼" text cursor every 12 frames while blinking is on and the shared Waiter is not
 * waiting; SwitchBlinkState turns blinking on or off, and a true MarkTextEnd makes the next
 * SwitchBlinkState leave it off with the cursor blank.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorWait : MonoBehaviour
{
    public static Waiter waiter;
    private static readonly int intervalFrame = 12;
    private int frameCount;
    private bool isBlinking, isInShowFrame, textEnd;

    private Text cursorText;

    void Start()
    {
        frameCount = 0;
        isBlinking = false;
        isInShowFrame = true;
        cursorText = this.gameObject.GetComponent<Text>();
    }

    void Update()
    {
        // Short-circuiting means the frame counter only advances while blinking and not waiting,
        // so waits pause the rhythm.
        if (isBlinking && !waiter.isWaiting && IsSwitchingCount())
        {
            if (isInShowFrame)
            {
                cursorText.text = "";
            }else
            {
                cursorText.text = "▼";
            }
            isInShowFrame = !isInShowFrame;
        }
    }

    bool IsSwitchingCount()
    {
        frameCount = (frameCount + 1) % intervalFrame;
        return frameCount == 0;
    }

    /// <summary>
    /// 最後のテキストがウィンドウに全て表示されているかどうか
    /// </summary>
    public void MarkTextEnd(bool mark)
    {
        this.textEnd = mark;
    }

    /// <summary>
    /// カーソルの点滅状態を切り替える
    /// </summary>
    /// <param name="start">変更後の状態</param>
    public void SwitchBlinkState(bool start)
    {
        // Restarting the count puts the next toggle at least 12 frames after this call.
        frameCount = 0;
        isBlinking = (start && !textEnd);
        if (!start || textEnd)
        {
            cursorText.text = "";
        }
    }
}
