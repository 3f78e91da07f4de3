// The host's part: the scenes and prefabs that Unity would load, built as recipes with the stand-in.
// Art and audio are blank named placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    static readonly string[] bgmNames = { "悪巧み", "魔女っ子", "Specification", "DogDays", "怪しい舞踏会", "タロットカード", "クモ怪人", "pappa", "じゃんじゃん", "冷蔵庫", "環境音", "Dove", "Daisy" };
    static readonly string[] seNames = { "発信", "着信", "通話受理", "通話終了", "平手打ち", "決定", "ノイズ", "ヒーロー", "チーン", "胸倉", "アタック54", "締め上げる", "パワーアップ", "かわいい動き", "間抜け", "詠唱", "スタッ", "コンコン", "ガタガタ", "怪しい", "プチプチ", "心音", "決定2" };

    /// <summary>
    /// Each name maps to the method that builds that scene. Engine.LoadNow looks a recipe up by
    /// exact name and only logs an error for an unknown one, so these strings must match the names
    /// given to SceneManager.LoadScene and the optional command-line argument.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("TitleScene", TitleScene);
        Host.RegisterScene("ConviniScene", ConviniScene);
        Host.RegisterScene("RoomScene", RoomScene);
    }

    /// <summary>
    /// SetParent(parent, false) keeps the new object's local position rather than its world one.
    /// Passing active as false creates the object inactive, so its components get no Awake or
    /// OnEnable until something activates it.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// T is added before the Button so that onClick can receive the component and return a listener
    /// bound to that same instance; for example, b =&gt; b.OnClick binds that very StartButton's
    /// method. The Image's sprite is named after the object.
    /// </summary>
    static T Clickable<T>(string name, Transform parent, System.Func<T, UnityEngine.Events.UnityAction> onClick) where T : Component
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>().sprite = new Sprite(name);
        var script = go.AddComponent<T>();
        go.AddComponent<Button>().onClick.AddListener(onClick(script));
        return script;
    }

    /// <summary>
    /// Builds count sprites named prefix plus an index from zero, so Sprites("bg", 3) gives bg0,
    /// bg1 and bg2.
    /// </summary>
    static Sprite[] Sprites(string prefix, int count) => Enumerable.Range(0, count).Select(i => new Sprite(prefix + i)).ToArray();

    // Sets a private [SerializeField] field, as Unity's serializer would.
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>
    /// The text flag puts a Text on the object instead of an Image with a sprite. The Animator clip
    /// is named after the prefab and pairs the seconds argument with CallDestroy, next to the
    /// ShouldDestroy component.
    /// </summary>
    static GameObject SelfRemoving(string name, float seconds, bool text = false) => GameObject.Prefab(name, () =>
    {
        var go = Obj(name);
        if (text) go.AddComponent<Text>();
        else go.AddComponent<Image>().sprite = new Sprite(name);
        go.AddComponent<ShouldDestroy>();
        go.AddComponent<Animator>().AddClip(name, (seconds, "CallDestroy"));
        return go;
    });

    /// <summary>
    /// The more callback runs after the SpriteRenderer is in place, so callers can add spawners or
    /// other components to the same object inside the recipe.
    /// </summary>
    static GameObject SpritePrefab(string name, System.Action<GameObject> more = null) => GameObject.Prefab(name, () =>
    {
        var go = Obj(name);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        more?.Invoke(go);
        return go;
    });

    /// <summary>
    /// The keep flag adds DontDestroyed. Only TitleScene passes true; the other scenes each build a
    /// fresh EventSystem without it.
    /// </summary>
    static void EventSystemObject(bool keep)
    {
        var go = Obj("EventSystem");
        go.AddComponent<EventSystem>();
        if (keep) go.AddComponent<DontDestroyed>();
    }

    static void TitleScene()
    {
        EventSystemObject(true);
        var canvas = Obj("Canvas").transform;
        canvas.gameObject.AddComponent<Canvas>();
        Obj("TitleLogo", canvas).AddComponent<Image>().sprite = new Sprite("title");
        // The two start buttons are built alike and differ only in skipOpening.
        Clickable<StartButton>("StartButton", canvas, b => b.OnClick).skipOpening = false;
        Clickable<StartButton>("SkipOpeningStartButton", canvas, b => b.OnClick).skipOpening = true;
        // CreditCanvas starts inactive and is reachable only through CreditButton's creditCanvas
        // field. CautionCanvas starts active and is handed to AppInitializer.
        var credit = Obj("CreditCanvas", canvas, false);
        Label("CreditText", credit.transform, "Credits: the game's makers");
        Clickable<CreditButton>("CreditButton", canvas, b => b.OnClick).creditCanvas = credit;
        var caution = Obj("CautionCanvas", canvas);
        Label("CautionText", caution.transform, "Caution: this game shows disturbing scenes.");
        Obj("AppInitializer").AddComponent<AppInitializer>().cautionCanvasObj = caution;
    }

    static void RoomScene()
    {
        EventSystemObject(false);
        var cameraObject = Obj("3D Camera");
        // The camera sits 10 units back along z, while the movable figure stays at the origin.
        cameraObject.transform.position = new Vector3(0, 0, -10);
        var camera = cameraObject.AddComponent<Camera>();
        var controller = cameraObject.AddComponent<RoomObjectCameraController>();
        Obj("RoomInitializer").AddComponent<RoomInitializer>().objectCamera = camera;
        var movable = Obj("MovableObject");
        movable.AddComponent<SpriteRenderer>().sprite = new Sprite("figure");
        movable.AddComponent<RoomMovableObject>();
        movable.AddComponent<LookPlayer>();
        var canvas = Obj("Canvas").transform;
        canvas.gameObject.AddComponent<Canvas>();
        // Left calls Rotate(false) and right calls Rotate(true); both lambdas capture the one
        // controller on the camera object.
        Obj("LeftButton", canvas).AddComponent<Button>().onClick.AddListener(() => controller.Rotate(false));
        Obj("RightButton", canvas).AddComponent<Button>().onClick.AddListener(() => controller.Rotate(true));
    }

    static void ConviniScene()
    {
        EventSystemObject(false);
        var mainCamera = Obj("Main Camera");
        // The main and outlined cameras both get orthographic size 135.
        mainCamera.AddComponent<Camera>().orthographicSize = 135;
        var postEffect = mainCamera.AddComponent<PostEffect>();
        // The glitch material is held in a variable because the same object goes into PostEffect's
        // _glitchMaterial here and into common.glitchMaterial further down, so both refer to one
        // material.
        var glitchMaterial = new Material("Glitch");
        Serialized(postEffect, "_glitchMaterial", glitchMaterial);
        Serialized(postEffect, "_mergeMaterial", new Material("Merge"));
        Serialized(postEffect, "_outlinedRenderTexture", new RenderTexture("Outlined"));
        Serialized(postEffect, "_filterMaterial", new Material("ColorFilter"));
        var outlined = Obj("Outlined Camera");
        var outlinedCamera = outlined.AddComponent<Camera>();
        outlinedCamera.orthographicSize = 135;
        Serialized(outlined.AddComponent<PostEffectOutlinedObjects>(), "_outlineMaterial", new Material("Outline"));

        var waiter = Obj("Waiter").AddComponent<Waiter>();
        var backLog = Obj("BackLog").AddComponent<BackLog>();
        // Local builder for the two background layers: each gets an empty SpriteRenderer and its
        // own array of 23 sprites, bg0 to bg22.
        BackgroundGraphics Background(string name)
        {
            var go = Obj(name);
            go.AddComponent<SpriteRenderer>();
            var background = go.AddComponent<BackgroundGraphics>();
            background.BackGroundSprites = Sprites("bg", 23);
            return background;
        }
        var background = Background("Background");
        var backgroundFore = Background("BackgroundFore");
        var characters = new CharacterGraphics[5];
        var effectors = new CharacterEffector[5];
        // One character per letter of "rhamy", which is why both arrays hold five. For i = 0 the
        // letter r gives Character_r with child Face_r, body sprites rBody0 to rBody2 and face
        // sprites rFace0 to rFace49. A character and its effector share an index and sit on the
        // same body object.
        for (int i = 0; i < 5; i++)
        {
            string c = "rhamy"[i].ToString();
            var body = Obj("Character_" + c);
            body.AddComponent<SpriteRenderer>();
            Obj("Face_" + c, body.transform).AddComponent<SpriteRenderer>();
            characters[i] = body.AddComponent<CharacterGraphics>();
            characters[i].BodySprites = Sprites(c + "Body", 3);
            characters[i].FaceSprites = Sprites(c + "Face", 50);
            effectors[i] = body.AddComponent<CharacterEffector>();
        }
        // Only the BGM source loops. Range(1, 4) yields 1 through 4, giving the four SE sources
        // SE1 to SE4.
        var bgmSource = Obj("BGM").AddComponent<AudioSource>();
        bgmSource.loop = true;
        var seSources = Enumerable.Range(1, 4).Select(i => Obj("SE" + i).AddComponent<AudioSource>()).ToArray();

        var canvasObject = Obj("Canvas");
        var canvas = canvasObject.AddComponent<Canvas>();
        var ui = canvasObject.transform;
        // The three effect parents keep this order. ScreenEffects and FrameEffects sit under the
        // canvas, while WorldEffects is a root outside it.
        var effectParents = new[] { Obj("ScreenEffects", ui).transform, Obj("WorldEffects").transform, Obj("FrameEffects", ui).transform };
        var panel = Obj("Panel", ui);
        // The panel starts as fully transparent black (alpha zero) and carries the PanelEffector.
        panel.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        var panelEffector = panel.AddComponent<PanelEffector>();
        var skipButton = Clickable<SkipButton>("SkipButton", ui, b => b.OnClick);
        // The title-back panel starts inactive. Its cancel button and the separate TitleBackButton
        // each hold a reference to it; the confirm button is given none.
        var titleBackPanel = Obj("TitleBackPanel", ui, false);
        titleBackPanel.AddComponent<Image>();
        Label("TitleBackQuestion", titleBackPanel.transform, "タイトルに戻りますか？");
        Clickable<TitleBackButton>("TitleBackConfirm", titleBackPanel.transform, b => b.OnClick);
        Clickable<EraseTitleBackButton>("TitleBackCancel", titleBackPanel.transform, b => b.OnClick).TitleBackPanel = titleBackPanel;
        var openTitleBack = Clickable<OpenTitleBackButton>("TitleBackButton", ui, b => b.OnClick);
        openTitleBack.TitleBackPanel = titleBackPanel;
        var cursorTracker = Obj("CursorTracker", ui);
        cursorTracker.AddComponent<Image>();
        // Each dialog holds a text child whose TextWindowController has intervalFrame 2, and a
        // tail image passed to OneShotEffectDialogController as sippo.
        var dialogPrefab = GameObject.Prefab("OneShotDialog", () =>
        {
            var go = Obj("OneShotDialog");
            go.AddComponent<Image>().sprite = new Sprite("bubble");
            var text = Obj("OneShotText", go.transform);
            text.AddComponent<Text>();
            text.AddComponent<TextWindowController>().intervalFrame = 2;
            var sippo = Obj("OneShotSippo", go.transform);
            sippo.AddComponent<Image>().sprite = new Sprite("bubbleTail");
            go.AddComponent<OneShotEffectDialogController>().sippo = sippo;
            return go;
        });

        // The three parts start inactive, and the Adventure, Convini and Ending builders fill them
        // before CommonObjectsInitializer receives them.
        var adventurePart = Obj("AdventurePart", ui, false);
        var conviniPart = Obj("ConviniPart", ui, false);
        var endingPart = Obj("ConviniEndingPart", ui, false);
        var adventure = Adventure(adventurePart.transform, waiter);
        var convini = Convini(conviniPart.transform, waiter, canvas);
        Ending(endingPart);

        // The wiring runs both ways: common holds each part's initializer, and each initializer
        // holds common. All of it is set inside the scene recipe, and Engine.LoadNow refreshes the
        // new roots only after the recipe returns, so no Awake runs before these fields are
        // filled.
        var common = Obj("CommonObjectsInitializer").AddComponent<CommonObjectsInitializer>();
        common.AdventurePart = adventurePart;
        common.ConviniPart = conviniPart;
        common.ConviniEndingPart = endingPart;
        common.adventurePartInitializer = adventure;
        common.conviniInitializer = convini;
        adventure.commonObjectsInitializer = common;
        convini.commonObjectsInitializer = common;
        common.backLog = backLog;
        common.waiter = waiter;
        common.characterGraphics = characters;
        common.characterEffectors = effectors;
        common.backgroundGraphics = background;
        common.backgroundGraphicsFore = backgroundFore;
        common.seSources = seSources;
        common.bgmSource = bgmSource;
        // Clips are built from the name arrays in their order, so a clip's array position follows
        // its name's position in seNames or bgmNames. SE clips get 1 as the second argument and
        // BGM clips get 120.
        common.seClips = seNames.Select(n => new AudioClip(n, 1f)).ToArray();
        common.bgmClips = bgmNames.Select(n => new AudioClip(n, 120f)).ToArray();
        common.panelEffector = panelEffector;
        common.skipButton = skipButton;
        common.openTitleBackButton = openTitleBack;
        common.effectParents = effectParents;
        // The prefabs are stored by position in this array, so inserting or reordering entries
        // shifts the index of every later effect.
        common.effectPrefabs = new[]
        {
            SelfRemoving("TVノイズ", 2.5f),
            SelfRemoving("フェード", 2f),
            SelfRemoving("ノイズ", 1f),
            SpritePrefab("ダンサー", go =>
            {
                // The spawner's positionSpawn is (0, -100, 0), and its dancer is a sprite prefab
                // whose Animator carries a Dance clip.
                var spawner = go.AddComponent<DancerSpawner>();
                spawner.positionSpawn = new Vector3(0, -100, 0);
                spawner.dancer = SpritePrefab("Dancer", d => d.AddComponent<Animator>().AddClip("Dance"));
            }),
            SpritePrefab("街灯"),
            SpritePrefab("黒枠"),
            SpritePrefab("人影", go => go.AddComponent<MagnifiedSometime>()),
            SpritePrefab("タンポポ", go => go.AddComponent<DandelionSpawner>().dandelion = SpritePrefab("Dandelion")),
            SpritePrefab("パーティクル全域1"),
            SpritePrefab("炸裂アリ"),
        };
        common.oneShotDialogBoxPrefab = dialogPrefab;
        common.maincameraEffect = postEffect;
        common.noiseMaterial = new Material("Noise");
        common.glitchMaterial = glitchMaterial;
        common.cursorTracker = cursorTracker.AddComponent<CursorTracker>();
        common.outlinedCamera = outlinedCamera;
    }

    // A text window: a frame with an Image, the Text with its controller, and the ▼ cursor under it.
    static TextWindowController Window(string name, Transform parent, out CursorWait cursor)
    {
        var frame = Obj(name + "Frame", parent);
        frame.AddComponent<Image>().sprite = new Sprite(name + "Frame");
        var window = Obj(name, frame.transform);
        window.AddComponent<Text>();
        var controller = window.AddComponent<TextWindowController>();
        // DeleteWindowWhenEmpty sits on the same object as the Text and its TextWindowController.
        window.AddComponent<DeleteWindowWhenEmpty>();
        var cursorObject = Obj(name + "Cursor", window.transform);
        cursorObject.AddComponent<Text>();
        cursor = cursorObject.AddComponent<CursorWait>();
        return controller;
    }

    static AdventurePartInitializer Adventure(Transform part, Waiter waiter)
    {
        var initializer = part.gameObject.AddComponent<AdventurePartInitializer>();
        initializer.waiter = waiter;
        initializer.textWindowController = Window("TextWindow", part, out initializer.cursorWait);
        var nameBox = Obj("NameBox", part);
        nameBox.AddComponent<Image>().sprite = new Sprite("NameBox");
        var nameLabel = Obj("NameLabel", nameBox.transform);
        nameLabel.AddComponent<Text>();
        initializer.nameReceiveObject = nameLabel.AddComponent<NameLabel>();
        var system = Obj("AdventureSystem", part);
        initializer.sceneSwitcher = system.AddComponent<SceneSwitcher>();
        initializer.adventurePartTextSystem = system.AddComponent<AdventurePartTextSystem>();
        initializer.selectionButtonParent = Obj("SelectionButtons", part);
        initializer.selectionOthersParent = Obj("SelectionOthers", part);
        initializer.oneShotDialogBoxParent = Obj("OneShotDialogs", part).transform;
        // Each call defines a prefab whose root is a parentless SelectionButton with a label child
        // named after it plus Text. The main choice and the four character choices all come from
        // here.
        GameObject Choice(string name) => GameObject.Prefab(name, () =>
        {
            var choice = Clickable<SelectionButton>(name, null, b => b.Execute);
            Label(name + "Text", choice.transform);
            return choice.gameObject;
        });
        initializer.selectionButtonPrefab = Choice("Choice");
        initializer.selectionOthersPrefabs = new[] { Choice("ChoiceKaori"), Choice("ChoiceAri"), Choice("ChoiceTsumugi"), Choice("ChoiceYakko") };
        return initializer;
    }

    static ConviniInitializer Convini(Transform part, Waiter waiter, Canvas canvas)
    {
        var initializer = part.gameObject.AddComponent<ConviniInitializer>();
        initializer.waiter = waiter;
        initializer.canvas = canvas;
        initializer.textWindowController = Window("ConviniTextWindow", part, out initializer.cursorWait);
        // The three tail images are stored in this order: SippoAri, SippoNarration, SippoRei.
        initializer.sippos = new[] { "SippoAri", "SippoNarration", "SippoRei" }.Select(n =>
        {
            var sippo = Obj(n, part);
            sippo.AddComponent<Image>().sprite = new Sprite(n);
            return sippo;
        }).ToArray();
        initializer.nameReceiveObject = Obj("Fukidashi", part).AddComponent<NameFukidashi>();

        var system = Obj("ConviniSystem", part);
        initializer.treasureSelector = system.AddComponent<TreasureSelector>();
        initializer.treasureTable = system.AddComponent<TreasureTable>();
        initializer.energyCalculator = system.AddComponent<EnergyCalculator>();
        initializer.conviniTurnSwitcher = system.AddComponent<ConviniTurnSwitcher>();
        initializer.treasureList = system.AddComponent<TreasureList>();
        initializer.conviniUIsUpdater = system.AddComponent<ConviniUIsUpdater>();
        initializer.treasureNameState = system.AddComponent<TreasureNameState>();
        initializer.conviniTextSystem = system.AddComponent<ConviniTextSystem>();
        // Resources.Load gives null when nothing is found at the path, and as TextAsset also gives
        // null for any other type, so openingText may be null.
        initializer.openingText = Resources.Load("Texts/RouteAri/[C]RouteAriOpening") as TextAsset;

        // This one floating-text prefab is shared by the treasure list UI and the values UI.
        var floatingText = SelfRemoving("FloatingText", 1f, true);
        var list = Obj("TreasureList", part);
        var listUI = list.AddComponent<TreasureListUI>();
        // Ten empty children, TreasureRow1 to TreasureRow10, are made under the list before listUI
        // is given its prefabs.
        for (int i = 1; i <= 10; i++) Obj("TreasureRow" + i, list.transform);
        listUI.floatingText = floatingText;
        listUI.treasureTextObjPrefab = GameObject.Prefab("TreasureText", () =>
        {
            var go = Obj("TreasureText");
            go.AddComponent<Text>();
            go.AddComponent<ShowIconOnMouseOver>().icon = new Sprite("iconTreasure");
            var button = go.AddComponent<TreasureTextButton>();
            go.AddComponent<Button>().onClick.AddListener(button.OnClick);
            return go;
        });
        initializer.treasureListUI = listUI;
        initializer.iconSpecific = new Sprite("iconSpecific");
        initializer.descriptionObj = GameObject.Prefab("Description", () =>
        {
            var go = Obj("Description");
            go.AddComponent<Image>().sprite = new Sprite("Description");
            Label("DescriptionText", go.transform);
            return go;
        });

        var values = Obj("Values", part).AddComponent<ValuesUI>();
        values.energyUI = Label("EnergyValue", part, "0");
        values.incrementUI = Label("IncrementValue", part, "0");
        values.floatingText = floatingText;
        initializer.valuesUI = values;
        // The time label starts showing 120分, and the turn count starts empty.
        initializer.timeUI = Label("TimeValue", part, "120分").gameObject.AddComponent<TimeUI>();
        initializer.countUI = Label("TurnCount", part).gameObject.AddComponent<CountUI>();
        var labels = Obj("Labels", part).AddComponent<ConviniUILabelChanger>();
        // Serialized matches private fields by exact name; a misspelt name makes GetField return
        // null, and SetValue then throws.
        Serialized(labels, "energyLabel", Label("EnergyLabel", part, "げんき"));
        Serialized(labels, "incrementLabel", Label("IncrementLabel", part, "げんき回復量"));
        Serialized(labels, "timeLabel", Label("TimeLabel", part, "のこり時間"));
        Serialized(labels, "treasureLogo", Label("TreasureLogo", part, "たからもの"));
        Serialized(labels, "treasureRank", Label("TreasureRank", part, "★SSR ◆SR ◇R ○N"));
        initializer.conviniUILabelChanger = labels;
        initializer.ariButton = Clickable<AriButton>("AriButton", part, b => b.OnClick);
        Clickable<CountableTextButton>("Shelf", part, b => b.OnClick).textFileName = "Shelf";

        // The score window starts inactive. Its ScoreIn clip pairs 0.5 with PlaySound and 1 with
        // EnableClick.
        var scoreWindow = Obj("ScoreWindow", part, false);
        scoreWindow.AddComponent<Image>().sprite = new Sprite("ScoreWindow");
        var score = scoreWindow.AddComponent<ScoreWindow>();
        Serialized(score, "scoreText", Label("ScoreText", scoreWindow.transform));
        Serialized(score, "himeText", Label("HimeText", scoreWindow.transform));
        scoreWindow.AddComponent<Animator>().AddClip("ScoreIn", (0.5f, "PlaySound"), (1f, "EnableClick"));
        initializer.scoreWindow = score;

        // The array index becomes the category colour, so WorkYellow is CategoryColor 0 through
        // WorkBlack 3; this order must follow the enum's values.
        var works = new[] { ("WorkYellow", "品出し"), ("WorkRed", "レジ打ち"), ("WorkBlue", "清掃"), ("WorkBlack", "発注") };
        initializer.works = works.Select((w, i) =>
        {
            var go = Obj(w.Item1, part);
            // Every work object gets the Work tag.
            go.tag = "Work";
            Obj(w.Item1 + "Image", go.transform).AddComponent<Image>().sprite = new Sprite(w.Item1);
            Obj(w.Item1 + "Text", go.transform).AddComponent<Text>();
            var work = go.AddComponent<ConviniWork>();
            work.categoryColor = (Treasure.CategoryColor)i;
            work.workName = w.Item2;
            go.AddComponent<Button>().onClick.AddListener(work.Execute);
            var animator = go.AddComponent<Animator>();
            animator.AddClip("SlideUp");
            animator.AddClip("SlideDown");
            return go;
        }).ToArray();
        // The TurnSwitch clip pairs 0 with StartWait, 1.2 with ReStart and 1.5 with CallDestroy.
        initializer.turnSwitchEffectPrefab = GameObject.Prefab("TurnSwitchEffect", () =>
        {
            var go = Obj("TurnSwitchEffect");
            go.AddComponent<Image>().sprite = new Sprite("TurnSwitchEffect");
            go.AddComponent<RestartUIUpdate>();
            go.AddComponent<ShouldDestroy>();
            go.AddComponent<Animator>().AddClip("TurnSwitch", (0f, "StartWait"), (1.2f, "ReStart"), (1.5f, "CallDestroy"));
            return go;
        });
        return initializer;
    }

    /// <summary>
    /// The part object itself gets the image, TitleBackEnding, CallEndText and the Animator.
    /// EndText starts inactive, and the Ending clip pairs 1 with Call, 3 with CallFadeOut and 5
    /// with BackToTitle.
    /// </summary>
    static void Ending(GameObject part)
    {
        part.AddComponent<Image>().sprite = new Sprite("EndingBackground");
        part.AddComponent<TitleBackEnding>();
        var endText = Obj("EndText", part.transform, false);
        endText.AddComponent<Text>().text = "おしまい";
        Serialized(part.AddComponent<CallEndText>(), "EndText", endText);
        part.AddComponent<Animator>().AddClip("Ending", (1f, "Call"), (3f, "CallFadeOut"), (5f, "BackToTitle"));
    }
}
