/*
 * In Awake, hands inspector-assigned scene objects to the static fields of command, effect and
 * switcher classes, so those classes can reach them without references of their own. It then
 * creates the default Convini state and activates the first part. It also restores shared visuals
 * between parts: a common reset clears characters, effectors, panel, backgrounds, cursor tracker
 * and camera effect, and each part then applies its own character positions. For the Convini part,
 * a nested container holds faces, BGM name, background index and noise settings, which
 * SaveConviniDefault captures and the Convini reset reapplies.
 */
using UnityEngine;

public class CommonObjectsInitializer : MonoBehaviour
{
    public GameObject AdventurePart;
    public GameObject ConviniPart;
    public GameObject ConviniEndingPart;
    public AdventurePartInitializer adventurePartInitializer;
    public ConviniInitializer conviniInitializer;
    public BackLog backLog;
    public Waiter waiter;
    public CharacterGraphics[] characterGraphics;
    public BackgroundGraphics backgroundGraphics, backgroundGraphicsFore;
    public AudioSource[] seSources;
    public AudioSource bgmSource;
    public AudioClip[] seClips, bgmClips;
    public PanelEffector panelEffector;
    public CharacterEffector[] characterEffectors;
    public SkipButton skipButton;
    public OpenTitleBackButton openTitleBackButton;
    public GameObject[] effectPrefabs;
    public Transform[] effectParents;

    public GameObject oneShotDialogBoxPrefab;
    public PostEffect maincameraEffect;
    public Material noiseMaterial, glitchMaterial;
    public CursorTracker cursorTracker;
    public Camera outlinedCamera;
    /// <summary>
    /// Positions match characterGraphics by index, and the position loops read one entry per
    /// character. Each array therefore needs at least as many entries as characterGraphics has.
    /// </summary>
    private readonly Vector2[] charactersPositionAdv = {
        new Vector2(-500,-182),
        new Vector2(-311,-182),
        new Vector2(-311,-182),
        new Vector2(-311,-182),
        new Vector2(-311,-182)
    };
    /// <summary>
    /// Only characters 0 and 2 are shown in the Convini part, so the other entries stay at (0,0).
    /// </summary>
    private readonly Vector2[] charactersPositionConv = {
        new Vector2(-338,-274),
        new Vector2(0,0),
        new Vector2(-158,-274),
        new Vector2(0,0),
        new Vector2(0,0)
    };
    void Awake()
    {
        PartSwitcher.AdventurePart = AdventurePart;
        PartSwitcher.ConviniPart = ConviniPart;
        PartSwitcher.commonObjectsInitializer = this;
        PartSwitcher.ConviniEndingPart = ConviniEndingPart;
        PartSwitcher.adventurePartInitializer = adventurePartInitializer;
        PartSwitcher.conviniInitializer = conviniInitializer;
        PartSwitcher.panelEffector = panelEffector;
        CommandText.backLog = backLog;
        CommandShow.characterGraphics = characterGraphics;
        CommandErase.characterGraphics = characterGraphics;
        CommandWait.waiter = waiter;
        AudioController.BGMsource = bgmSource;
        AudioController.SEsources = seSources;
        AudioController.BGMclips = bgmClips;
        AudioController.SEclips = seClips;
        CommandBackGround.backgroundGraphics = backgroundGraphics;
        CommandBackGround.backgroundGraphicsFore = backgroundGraphicsFore;
        EffectColorOut.effector = panelEffector;
        EffectPostColorChange.mainCameraEffect = maincameraEffect;
        EffectPostColorAnim.mainCameraEffect = maincameraEffect;
        EffectZoom.camera = outlinedCamera;
        Action.characterEffectors = characterEffectors;
        ConviniStageSwitcher.backgroundGraphics = backgroundGraphics;
        ConviniStageSwitcher.mainCameraEffect = maincameraEffect;
        ConviniStageSwitcher.glitchMaterial = glitchMaterial;
        ConviniStageSwitcher.panelEffector = panelEffector;
        EffectController.effects = effectPrefabs;
        EffectController.effectsParents = effectParents;
        CommandTextOneShot.dialogBoxPrefab = oneShotDialogBoxPrefab;
        TreasureTextButton.cursorTracker = cursorTracker;
        adventurePartInitializer.skipButton = skipButton;
        conviniInitializer.skipButton = skipButton;
        skipButton.waiter = waiter;
        openTitleBackButton.waiter = waiter;
        panelEffector.noiseMaterial = noiseMaterial;
        ShowIconOnMouseOver.cursorTracker = cursorTracker;

        // Creates the saved state before any part is activated, because
        // ResetObjectStatesToConviniDefault calls Load on it and would throw on null.
        InitializeConviniDefault();
        PartSwitcher.ActivateFirstPart();
    }

    void Start()
    {
    }
    private void ResetObjectStates()
    {
        foreach (var item in characterGraphics)
        {
            item.Reset();
        }
        foreach (var item in characterEffectors)
        {
            item.Reset();
        }
        panelEffector.Erase();
        backgroundGraphics.Reset();
        backgroundGraphics.Show();
        backgroundGraphicsFore.Reset();
        backgroundGraphicsFore.Erase();
        cursorTracker.gameObject.SetActive(false);
        maincameraEffect.Reset();
    }
    public void ResetObjectStatesToAdvPartDefault()
    {
        this.ResetObjectStates();
        for (int i = 0; i < characterGraphics.Length; i++)
        {
            characterGraphics[i].ChangePosition(charactersPositionAdv[i]);
        }
    }

    private ConviniStateContainer conviniSavedState;
    public void InitializeConviniDefault()
    {
        // Index 0 is the face for characterGraphics[0] and index 1 is the face for
        // characterGraphics[2], matching Load.
        var faceNumber = new int[] { 0, 4 };//通常、照れ
        var BGMName = "Specification";
        int imageIdx = 1;
        // With noise off, Load leaves the panel untouched, so this zero alpha is never applied.
        const bool noiseOff = false;
        const float panelAlpha = 0f;
        conviniSavedState = new ConviniStateContainer(faceNumber, BGMName, imageIdx, noiseOff, panelAlpha);
    }
    public void SaveConviniDefault()
    {
        int[] faceNumber = new int[2];
        for (int i = 0; i < faceNumber.Length; i++)
        {
            // i * 2 picks characters 0 and 2, the two shown in this part.
            faceNumber[i] = characterGraphics[i * 2].currentFaceNumber;
        }
        var BGMName = AudioController.GetCurrentBGMName();
        int imageIdx = backgroundGraphics.graphicsIdx;
        conviniSavedState = new ConviniStateContainer(faceNumber, BGMName, imageIdx, panelEffector.noise, panelEffector.currentTargetAlpha);
    }
    public void MarkConviniSpecificState()//テキストウィンドウが消えている状態にのみ呼び出す
    {
        conviniSavedState.MarkSpecific();
    }
    public void ResetObjectStatesToConviniDefault()
    {
        // Order matters: the common reset clears state first, then positions and bodies are set,
        // and Load applies the saved faces, background and noise last.
        this.ResetObjectStates();
        for (int i = 0; i < characterGraphics.Length; i++)
        {
            characterGraphics[i].ChangePosition(charactersPositionConv[i]);
        }
        characterGraphics[0].Show();
        characterGraphics[2].Show();
        characterGraphics[0].ChangeBody(1);
        characterGraphics[2].ChangeBody(1);
        conviniSavedState.Load(characterGraphics, backgroundGraphics, panelEffector);
    }
    /// <summary>
    /// Holds one snapshot; each save or default initialization replaces it with a new instance.
    /// </summary>
    private class ConviniStateContainer
    {
        int[] _faceNumber = new int[2];
        string _BGMname;
        int _imageIdx;
        /// <summary>
        /// A one-shot flag: MarkSpecific sets it, and the next Load consumes and clears it.
        /// </summary>
        bool _specific;
        bool _noise;
        float _noisealpha;
        public ConviniStateContainer(int[] faceNumber, string BGMname, int imageIdx, bool noise, float noisealpha)
        {
            // Stores the caller's array reference without copying it, so the fixed faces written
            // in Load change that same array.
            _faceNumber = faceNumber;
            _BGMname = BGMname;
            _imageIdx = imageIdx;
            _specific = false;
            _noise = noise;
            _noisealpha = noisealpha;
        }
        public void Load(CharacterGraphics[] characterGraphics, BackgroundGraphics backgroundGraphics, PanelEffector panelEffector)
        {
            // When marked, fixed faces replace the saved ones and the BGM is not restarted. The
            // replacement faces stay in this container for later loads.
            if (_specific)
            {
                this._faceNumber[0] = 28;//キャラ１
                this._faceNumber[1] = 15;//キャラ３
                _specific = false;//挨拶シーンがないのでこれでOK
            }
            else
            {
                AudioController.PlayBGM(_BGMname);
            }
            characterGraphics[0].ChangeFace(_faceNumber[0]);
            characterGraphics[2].ChangeFace(_faceNumber[1]);
            backgroundGraphics.ChangeImage(_imageIdx);
            // The saved alpha becomes the panel's black overlay alpha only if noise was on when
            // the state was saved.
            if (_noise)
            {
                panelEffector.SetNoise(true);
                panelEffector.SetColorRapid(new Color(0f, 0f, 0f, _noisealpha));
            }
        }
        public void MarkSpecific()
        {
            this._specific = true;
        }
    }
}
