/*
 * Turns the text asset into commands and runs them. A left click not over a UI element, Z or Space
 * sends a signal, and SendSignal either completes the line on screen or reads the next batch when
 * nothing is pending. Update then runs queued commands until the queue is empty or the waiter
 * starts waiting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ConviniTextSystem : MonoBehaviour
{
    public TextWindowController textWindowController;
    private Queue<Command> commandsRemain;
    public Waiter waiter;
    public TextAsset openingText;
    private TextReader textReader;

    void Start()
    {
        textReader = new TextReader(openingText);
        commandsRemain = new Queue<Command>();
        SendSignal();
    }

    void Update()
    {
        // Clicks over UI elements are ignored here, so pressing a button does not also advance the
        // text.
        if ((!EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonUp(0)) || Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Space))
        {
            SendSignal();
        }

        // Several commands can run in one frame. Once one sets waiter.isWaiting, the rest wait for
        // later frames.
        while(commandsRemain.Count != 0)
        {
            if (waiter.isWaiting)
                break;
            commandsRemain.Dequeue().Execute();
        }
    }

    public void SendSignal()
    {
        if (textWindowController.IsWaitingInput())
        {
            textWindowController.ShowAll();
            return;
        }

        if (waiter.isWaiting || commandsRemain.Count != 0)
            return;

        commandsRemain = textReader.Read();
    }

    /// <summary>
    /// Commands still queued from the old text run first. The new text is read at once only if
    /// SendSignal finds nothing pending.
    /// </summary>
    public void SetNewText(string text)
    {
        textReader.ChangeText(text);
        textWindowController.ShowAll();
        SendSignal();
    }

    public void AddText(string text)
    {
        textReader.AddText(text);
    }

    public void Skip()
    {
    }
}
