/*
 * Plays a scripted text scene. An input signal pulls the next block of commands from a TextReader
 * into a queue, and Update runs queued commands in order until the Waiter reports it is waiting,
 * resuming on later frames. If the window reports it is waiting for input, a signal only shows all
 * of its text. Only when the window, waiter and queue are all idle does a signal erase the window
 * and load the next block. Skip queues every command ReadAllCommands returns except CommandSE
 * ones, then forces full text display each frame until nothing is left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdventurePartTextSystem : MonoBehaviour
{
    public TextWindowController textWindowController;
    private Queue<Command> commandsRemain;
    public Waiter waiter;
    private bool skipMode;

    private TextReader textReader;

    void Awake()
    {
        textReader = new TextReader("");
        commandsRemain = new Queue<Command>();
        skipMode = false;
    }

    void Update()
    {
        // A mouse release counts only when the pointer is not over a UI element, so clicking a
        // button does not also advance the text; Z and Space count regardless.
        bool signalIn = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() == false && Input.GetMouseButtonUp(0);
        signalIn = signalIn || Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Space);
        if (signalIn)
        {
            SendSignal();
        }
        if (skipMode)
        {
            textWindowController.ShowAll();
            if (commandsRemain.Count == 0 && !textWindowController.HaveTextsToShow())
            {
                skipMode = false;
            }
        }
        while (commandsRemain.Count != 0)
        {
            if (waiter.isWaiting)
            {
                // The remaining commands stay queued and resume on a later frame once the waiter
                // clears.
                return;
            }
            var currentCommand = commandsRemain.Dequeue();
            currentCommand.Execute();
        }
    }
    public void SkipOff()
    {
        skipMode = false;
    }
    public void SendSignal()
    {
        if (textWindowController.IsWaitingInput())
        {
            textWindowController.ShowAll();
            return;
        }
        if (waiter.isWaiting || commandsRemain.Count != 0)
        {
            return;
        }
        textWindowController.EraseText();
        commandsRemain = textReader.Read();
    }

    public void SwitchScene(string textFileName)
    {

        TextAsset textAsset = Resources.Load("Texts/" + textFileName) as TextAsset;
        textReader.ChangeText(textAsset);
        commandsRemain = new Queue<Command>();
        SendSignal();
    }

    public void Skip()
    {
        Queue<Queue<Command>> all = textReader.ReadAllCommands();
        foreach (Queue<Command> block in all)
        {
            foreach (Command command in block)
            {
                if (command.GetType() != typeof(CommandSE))
                {
                    commandsRemain.Enqueue(command);
                }
            }
        }
        skipMode = true;
    }
}
