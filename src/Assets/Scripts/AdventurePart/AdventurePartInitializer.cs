/*
 * Wires the adventure part's scene objects together. Awake hands the inspector-assigned components
 * to static fields of the command classes and to one another, so script commands can reach the
 * text window, selection UI, cursor and scene switcher without holding references of their own.
 * Start resets the shared objects to their adventure defaults and runs Initialize only when
 * PartSwitcher.MustDoAdvInitialize returns true. ReInitialize redoes part of that wiring, resets
 * the text window and switches directly to a given scene number.
 */
using UnityEngine;

public class AdventurePartInitializer : MonoBehaviour
{
    public TextWindowController textWindowController;
    public SceneSwitcher sceneSwitcher;
    public Waiter waiter;
    public AdventurePartTextSystem adventurePartTextSystem;

    // Select
    public GameObject selectionButtonPrefab;
    public GameObject[] selectionOthersPrefabs;
    public Transform oneShotDialogBoxParent;

    // Other
    public NameReceiveObject nameReceiveObject;
    public CursorWait cursorWait;
    public GameObject selectionButtonParent;
    public GameObject selectionOthersParent;
    public CommonObjectsInitializer commonObjectsInitializer;
    public SkipButton skipButton;

    /// <summary>
    /// Unity runs Awake before Start, so these static fields are set before Start can call
    /// sceneSwitcher.Initialize.
    /// </summary>
    void Awake()
    {
        CommandText.textWindowController = textWindowController;
        CommandTextSpeed.textWindowController = textWindowController;
        CommandEraseCursor.cursorWait = cursorWait;
        CommandSelect.sceneSwitcher = sceneSwitcher;
        CommandSelect.selectionButtonParent = selectionButtonParent;
        CommandSelect.selectionOthersParent = selectionOthersParent;
        CommandSelect.selectionButtonPrefab = selectionButtonPrefab;
        CommandSelect.selectionOthersPrefabs = selectionOthersPrefabs;
        CommandTextOneShot.dialogBoxParent = oneShotDialogBoxParent;
        Selection.sceneSwitcher = sceneSwitcher;
        CursorWait.waiter = waiter;

        adventurePartTextSystem.textWindowController = textWindowController;
        adventurePartTextSystem.waiter = waiter;

        textWindowController.nameReceiveObject = nameReceiveObject;
        // defaultTextInterval is the const 3 declared at the bottom of the class.
        textWindowController.intervalFrame = defaultTextInterval;
        sceneSwitcher.adventurePartTextSystem = adventurePartTextSystem;
        sceneSwitcher.commonObjectsInitializer = commonObjectsInitializer;

    }

    void Start()
    {
        commonObjectsInitializer.ResetObjectStatesToAdvPartDefault();
        skipButton.adventurePartTextSystem = adventurePartTextSystem;
        // When this returns false, the scene switcher is not initialized here.
        if (PartSwitcher.MustDoAdvInitialize())
        {
            this.Initialize();
        }
    }

    public void Initialize()
    {
        this.sceneSwitcher.Initialize();
    }
    /// <summary>
    /// The common objects are reset before the static text and cursor fields are re-pointed and the
    /// window is reset. SkipOff runs before SendSignal, so the signal reaches the text system with
    /// skip already cleared.
    /// </summary>
    public void ReInitialize(int sceneNumber)
    {
        commonObjectsInitializer.ResetObjectStatesToAdvPartDefault();
        CommandText.textWindowController = textWindowController;
        CommandEraseCursor.cursorWait = cursorWait;
        textWindowController.nameReceiveObject = nameReceiveObject;
        textWindowController.Reset();
        CursorWait.waiter = waiter;
        sceneSwitcher.Switch(sceneNumber);
        adventurePartTextSystem.SkipOff();
        adventurePartTextSystem.SendSignal();

    }

    void Update()
    {
    }
    /// <summary>
    /// Frame interval given to textWindowController.intervalFrame in Awake.
    /// </summary>
    private const int defaultTextInterval = 3;
}
