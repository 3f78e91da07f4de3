/*
 * Connects this convenience-store scene's objects to each other before play begins. Awake copies
 * the Inspector references into static fields of many classes, and into fields of other
 * components, so code that reaches them statically finds this scene's objects. Start resets the
 * shared objects to their convenience-store defaults and clears the stage progress. ReInitialize
 * rebinds the text-window and cursor statics, resets the text window, then applies any progress
 * that ConviniStageSwitcher had reserved.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConviniInitializer : MonoBehaviour
{
    public TextWindowController textWindowController;
    public Waiter waiter;
    public NameReceiveObject nameReceiveObject;
    public TreasureSelector treasureSelector;
    public TreasureTable treasureTable;
    public EnergyCalculator energyCalculator;
    public ConviniTurnSwitcher conviniTurnSwitcher;
    public TreasureListUI treasureListUI;
    public ValuesUI valuesUI;
    public ConviniTextSystem conviniTextSystem;
    public TreasureList treasureList;
    public TimeUI timeUI;
    public CountUI countUI;
    public ConviniUIsUpdater conviniUIsUpdater;
    public ConviniUILabelChanger conviniUILabelChanger;
    public AriButton ariButton;
    public ScoreWindow scoreWindow;
    public TreasureNameState treasureNameState;
    public CursorWait cursorWait;

    public GameObject[] sippos;
    public GameObject[] works;
    public GameObject turnSwitchEffectPrefab;
    public GameObject descriptionObj;
    public Canvas canvas;
    public CommonObjectsInitializer commonObjectsInitializer;
    public TextAsset openingText;
    public SkipButton skipButton;
    public Sprite iconSpecific;

    /// <summary>
    /// Frame interval given to the text window in Awake.
    /// </summary>
    private const int defaultTextInterval = 2;

    /// <summary>
    /// Unity runs Awake on objects present at scene load before any Start. The fields set here are
    /// therefore in place when, for example, ConviniTextSystem.Start builds its reader from
    /// openingText and sends its first signal.
    /// </summary>
    void Awake()
    {
        // Static fields outlive the scene, so each load writes this scene's objects over any
        // earlier values. FindObjectOfType returns null when no BackLog exists.
        CommandText.textWindowController = textWindowController;
        CommandText.backLog = FindObjectOfType<BackLog>();
        CommandTextSpeed.textWindowController = textWindowController;
        CommandEraseCursor.cursorWait = cursorWait;
        CursorWait.waiter = waiter;

        // This must be set before ConviniTextSystem.Start creates its TextReader from it.
        conviniTextSystem.openingText = openingText;
        TreasureTextButton.conviniTextSystem = conviniTextSystem;
        Treasure.conviniTextSystem = conviniTextSystem;
        TreasureTextButton.waiter = waiter;
        TreasureTextButton.descriptionObj = descriptionObj;
        TreasureTextButton.iconSpecific = iconSpecific;
        ConviniWork.waiter = waiter;
        ConviniWork.treasureSelector = treasureSelector;
        ConviniWork.energyCalculator = energyCalculator;
        ConviniWork.conviniTurnSwitcher = conviniTurnSwitcher;
        ConviniWork.treasureList = treasureList;
        ConviniWork.turnSwitchEffectPrefab = turnSwitchEffectPrefab;
        ConviniWork.conviniUIsUpdater = conviniUIsUpdater;
        CountableTextButton.conviniTextSystem = conviniTextSystem;
        CountableTextButton.waiter = waiter;

        conviniUIsUpdater.treasureListUI = treasureListUI;
        conviniUIsUpdater.valuesUI = valuesUI;
        conviniUIsUpdater.timeUI = timeUI;
        conviniUIsUpdater.countUI = countUI;
        conviniUIsUpdater.treasureList = treasureList;
        conviniUIsUpdater.conviniTextSystem = conviniTextSystem;
        conviniUIsUpdater.scoreWindow = scoreWindow;
        conviniUIsUpdater.turnSwitchEffectPrefab = turnSwitchEffectPrefab;
        conviniUIsUpdater.canvas = canvas;
        conviniUIsUpdater.treasureNameState = treasureNameState;
        // The same works array is passed to ConviniStageSwitcher below, so both see the same
        // objects.
        conviniUIsUpdater.conviniWorks = works;

        treasureListUI.treasureNameState = treasureNameState;

        NameFukidashi.sippos = sippos;
        textWindowController.nameReceiveObject = nameReceiveObject;
        textWindowController.intervalFrame = defaultTextInterval;
        treasureSelector.treasureTable = treasureTable;
        conviniTurnSwitcher.energyCalculator = energyCalculator;
        conviniTextSystem.textWindowController = textWindowController;
        conviniTextSystem.waiter = waiter;
        ariButton.conviniTextSystem = conviniTextSystem;
        ariButton.waiter = waiter;
        scoreWindow.waiter = waiter;

        // ApplyProgressToUIs indexes works[0], works[1] and works[2], so the array needs at least
        // three elements.
        ConviniStageSwitcher.works = works;
        ConviniStageSwitcher.conviniTurnSwitcher = conviniTurnSwitcher;
        ConviniStageSwitcher.energyCalculator = energyCalculator;
        ConviniStageSwitcher.conviniTextSystem = conviniTextSystem;
        ConviniStageSwitcher.conviniUILabelChanger = conviniUILabelChanger;
        ConviniStageSwitcher.ariButton = ariButton;
        ConviniStageSwitcher.treasureNameState = treasureNameState;
        ConviniStageSwitcher.countUI = countUI;
        ConviniStageSwitcher.treasureListUI = treasureListUI;
        ConviniStageSwitcher.timeUI = timeUI;
        ConviniStageSwitcher.valuesUI = valuesUI;
        RestartUIUpdate.waiter = waiter;
    }

    /// <summary>
    /// Shared objects are reset first, and then the static stage progress is cleared through
    /// Initialize.
    /// </summary>
    void Start()
    {
        skipButton.conviniTextSystem = conviniTextSystem;
        commonObjectsInitializer.ResetObjectStatesToConviniDefault();
        Initialize();
    }

    /// <summary>
    /// Public so the stage can be restarted from outside. It resets the progress counter, the done
    /// flags and any reservation, and reloads the ending text.
    /// </summary>
    public void Initialize()
    {
        ConviniStageSwitcher.Initialize();
    }

    /// <summary>
    /// Rebinds only the text and cursor statics from Awake, then resets the text window and shared
    /// objects. Last, it applies a progress key saved by ReserveProgress. With no reservation, the
    /// current stage count is left as it was.
    /// </summary>
    public void ReInitialize()
    {
        CommandText.textWindowController = textWindowController;
        CommandEraseCursor.cursorWait = cursorWait;
        textWindowController.nameReceiveObject = nameReceiveObject;
        textWindowController.Reset();
        CursorWait.waiter = waiter;

        commonObjectsInitializer.ResetObjectStatesToConviniDefault();
        ConviniStageSwitcher.CheckForReservation();
    }

    void Update()
    {
        
    }
}
