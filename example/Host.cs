/*
 * Builds the game's whole scene in code and drives it from text commands. Build registers prefabs
 * with Resources, makes every object under an inactive root named Scene, and fills the fields of
 * GameCtrl and of each panel with the children it creates. It then activates the root so the
 * components wake with their fields already set, runs a frame and registers a level prefab for
 * each entry of game.LevelDatas. Run checks a command, resolves names to active objects through
 * Find, makes the pointer, message or touch calls and ends with Engine.Frame. Wired reaches
 * serialized UnityEvent fields by reflection so that the build can attach listeners.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uTools;

// Does Unity's part and no more: builds the scene that the game's scripts expect (objects,
// inspector values and wiring, prefabs), runs frames, takes the player's input as commands and
// prints what the screen shows.
public static class Host
{
    /// <summary>A fresh scene: prefabs registered, the scene built and activated, one frame run.</summary>
    public static void Build()
    {
        Engine.Reset();
        // identifier and companyName are read by Main.OpenCurGameOnMarket and Util.MoreGame to
        // build their store queries.
        Application.productName = "Puzzle";
        Application.identifier = "com.example.puzzle";
        Application.companyName = "Example";
        Resources.Register("UI/LevelItem", LevelItemPrefab());
        // UIManager.GetPanel loads "UI/" plus the panel name, so
        // GetPanel<MessageTipUI>("MessageTipUI") instantiates this prefab. Both prefabs are made
        // inactive and without a parent, outside the Scene hierarchy.
        Resources.Register("UI/MessageTipUI", MessageTipPrefab());

        GameObject scene = new GameObject("Scene");
        // The root stays inactive while the fields are filled. Components on inactive objects get
        // no Awake, so BasePanelUI.Awake's Init and BtnEvent run only at the SetActive(true)
        // below, once every panel field is set.
        scene.SetActive(false);
        Node(scene.transform, "Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        GameCtrl game = Node(scene.transform, "GameCtrl").AddComponent<GameCtrl>();
        game.uiBG = Node(scene.transform, "UIBG");
        game.resultPanelBg = Node(scene.transform, "ResultPanelBg", false).AddComponent<ResultPanelBg>();
        game.unitHand = Node(scene.transform, "UnitHand").AddComponent<UnitHand>();
        // UnitHand.ShowHand indexes this array, so handType must be 0 or 1.
        game.unitHand.hands = new[] { Node(game.unitHand.transform, "hand0", false), Node(game.unitHand.transform, "hand1", false) };
        // Son and dad each get their own inactive object, and both are named Unit, so once both
        // are active a command reaches the second one with an nth of 2, as in "click Unit 2".
        game.sonUnit = Unit(scene.transform, out game.sonAmimation);
        game.dadUnit = Unit(scene.transform, out game.dadAmimation);

        Transform canvas = Node(scene.transform, "Canvas").transform;
        game.startPanel = StartPanel(canvas);
        game.levelPanel = LevelPanel(canvas);
        game.playPanel = PlayPanel(canvas, game);
        game.resultPanel = ResultPanel(canvas);
        game.infoPanel = InfoPanel(canvas);
        game.tipPanel = TipPanel(canvas);
        game.storyUI = StoryPanel(canvas);
        ShopPanel(canvas);
        game.hudText = Node(canvas, "HUDText").AddComponent<HUDText>();
        game.hudText.reduceSecRoot = Node(game.hudText.transform, "reduceSecRoot").transform as RectTransform;
        game.hudText.reduceSecText = Add<Text>(game.hudText.reduceSecRoot, "reduceSecText");

        scene.SetActive(true);
        Engine.Frame();
        // Levels are read only after activation and a frame. Each level gets a prefab at LevelSP/
        // plus its name, so a level named L1 is loaded from LevelSP/L1.
        foreach (LevelData level in game.LevelDatas)
        {
            Resources.Register("LevelSP/" + level.levelName, LevelPrefab(level.levelName));
        }
    }

    /// <summary>Runs one command, then one frame.</summary>
    public static void Run(string line)
    {
        // Runs of spaces collapse, so "  click   buttonMain " gives the words click and
        // buttonMain. A blank line returns at once, with no echo and no frame.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        Console.WriteLine("> " + line);
        int nth = 1;
        float seconds = 0f;
        bool needsWord = Array.IndexOf(new[] { "click", "press", "release", "touch", "wait" }, words[0]) >= 0;
        // The checks run in order and the first one that fails names the slip. First, a command
        // lacks its word: "wait" gives "missing seconds: wait", and "touch Unit" gives "missing
        // name: touch" because touch needs two names. Next, a wait time does not parse; it is read
        // in the invariant culture, so "0.5" works under any locale. Last, a third word is not an
        // integer for any command but touch: "click buttonMain x" gives "not a number: x". The
        // first check guards the words[1] read in the second.
        string slip = needsWord && words.Length < (words[0] == "touch" ? 3 : 2) ? "missing " + (words[0] == "wait" ? "seconds" : "name") + ": " + words[0]
            : words[0] == "wait" && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? "not a number: " + words[1]
            : words.Length > 2 && words[0] != "touch" && !int.TryParse(words[2], out nth) ? "not a number: " + words[2]
            : null;
        // Every command with a second word except wait looks up an object, show and unknown
        // commands included, so "show foo" with no active foo reports the missing object.
        GameObject target = words.Length > 1 && words[0] != "wait" ? Find(words[1], nth) : null;
        // For touch the third word is a second name, never a count, and its first match is taken.
        GameObject other = words.Length > 2 && words[0] == "touch" ? Find(words[2], 1) : null;
        // && binds tighter than ||: the command stops on a slip, or when a named object is not
        // found (for touch, either of the two).
        if (slip != null || words.Length > 1 && words[0] != "wait" && (target == null || words[0] == "touch" && other == null))
        {
            // A failed command still runs one frame, so game time moves on as it does after a good
            // one.
            Console.WriteLine(slip ?? "no active object " + (target == null ? words[1] : words[2]));
            Engine.Frame();
            return;
        }
        switch (words[0])
        {
            case "click":
                // A click is a pointer down and then up on the same object, followed by onClick.
                // onClick fires only while the Button component is enabled, but the pointer
                // handlers run either way.
                Pointer(target, true);
                Pointer(target, false);
                Button button = target.GetComponent<Button>();
                if (button != null && button.enabled)
                {
                    button.onClick.Invoke();
                }
                break;
            case "press":
                // Input.mouseButtonHeld stays true until a release. press also sends OnMouseDown,
                // but release sends no mouse message.
                Input.mouseButtonHeld = true;
                Pointer(target, true);
                Engine.Send(target, "OnMouseDown");
                break;
            case "release":
                Input.mouseButtonHeld = false;
                Pointer(target, false);
                break;
            case "touch":
                // Both sides are told. Each object gets OnTriggerEnter2D with the other's
                // Collider2D, which is null when the other has none, and OnCollisionEnter2D with a
                // Collision2D whose gameObject is the other.
                Touch(target, other);
                Touch(other, target);
                break;
            case "wait":
                Engine.Frames(seconds);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        Engine.Frame();
    }

    /// <summary>The Nth (from 1) active object of that name.</summary>
    public static GameObject Find(string name, int nth = 1)
    {
        // nth counts down on each name match, in the order Engine.ActiveObjects gives. With nth 2
        // the first match leaves 1, and the second reaches 0 and is returned. An nth of 0 or below
        // goes negative and never reaches 0, so it yields null, as does a name with too few
        // matches.
        foreach (GameObject go in Engine.ActiveObjects())
        {
            if (go.name == name && --nth == 0)
            {
                return go;
            }
        }
        return null;
    }

    /// <summary>Every active text, button and image, and the unit's position.</summary>
    public static void Show()
    {
        foreach (GameObject go in Engine.ActiveObjects())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.text.Length > 0)
            {
                Console.WriteLine("text " + go.name + ": " + text.text);
            }
            if (go.GetComponent<Button>() != null)
            {
                Console.WriteLine("button " + go.name);
            }
            Image image = go.GetComponent<Image>();
            if (image != null)
            {
                // The line adds the sprite name if there is one. It adds the fill only when below
                // 1, with two decimals, so 0.5 prints "fill 0.50". It adds the color only when
                // that is not white.
                Console.WriteLine("image " + go.name + (image.sprite != null ? " " + image.sprite.name : "") + (image.fillAmount < 1f ? " fill " + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture) : "") + (image.color != Color.white ? " " + image.color : ""));
            }
        }
        UnitMovement unit = Singleton<GameCtrl>.Instance.curUnit;
        if (unit != null && unit.gameObject.activeInHierarchy)
        {
            Console.WriteLine("unit " + unit.transform.position);
        }
    }

    static void Pointer(GameObject target, bool down)
    {
        // Each component that implements the matching interface gets the call, with its own new
        // PointerEventData. A down reaches only down handlers and an up only up handlers.
        foreach (Component handler in target.GetComponents<Component>())
        {
            if (down && handler is IPointerDownHandler pressed)
            {
                pressed.OnPointerDown(new PointerEventData());
            }
            else if (!down && handler is IPointerUpHandler released)
            {
                released.OnPointerUp(new PointerEventData());
            }
        }
    }

    static void Touch(GameObject a, GameObject b)
    {
        Engine.Send(a, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
        Engine.Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
    }

    /// <summary>A UnityEvent field as the inspector fills it, private ones too.</summary>
    public static UnityEvent Wired(Component component, string field)
    {
        // Type.GetField with NonPublic does not return private fields declared on base classes, so
        // the loop climbs the base types itself. It returns null when no type declares the field,
        // and the callers here use the result at once, so the field must exist and hold a
        // UnityEvent.
        for (Type type = component.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                return (UnityEvent)info.GetValue(component);
            }
        }
        return null;
    }

    static GameObject Node(Transform parent, string name, bool active = true)
    {
        // Every object gets a RectTransform, so the as RectTransform casts in this file yield it
        // rather than null. A null parent makes a root object, which is how the prefabs are made.
        // SetParent with false keeps the local values. active sets only the object's own flag, so
        // a child is still inactive in the hierarchy under an inactive parent.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    static T Add<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Node(parent, name, active).AddComponent<T>();
    }

    static RectTransform Root(BasePanelUI panel, bool active)
    {
        // BasePanelUI's Show, Hide and IsShow act on rootRect. A panel built with active false
        // therefore starts hidden while its own object stays active; the Info, Tip, Story and Shop
        // panels start this way.
        panel.rootRect = Node(panel.transform, "root", active).transform as RectTransform;
        return panel.rootRect;
    }

    static UnitMovement Unit(Transform parent, out UnitAnimation animation)
    {
        GameObject unit = Node(parent, "Unit", false);
        unit.AddComponent<Collider2D>();
        UnitMovement movement = unit.AddComponent<UnitMovement>();
        animation = Add<UnitAnimation>(unit.transform, "UnitAnimation");
        movement.handTsf = Node(unit.transform, "Hand").transform;
        return movement;
    }

    static StartUI StartPanel(Transform canvas)
    {
        StartUI panel = Add<StartUI>(canvas, "StartUI");
        Transform root = Root(panel, true);
        panel.gameTitle = Add<Text>(root, "gameTitle", false);
        panel.versionText = Add<Text>(root, "versionText");
        panel.button_start = Add<Button>(root, "button_start");
        panel.button_info = Add<Button>(root, "button_info");
        panel.button_rate = Add<Button>(root, "button_rate");
        return panel;
    }

    static LevelPanel LevelPanel(Transform canvas)
    {
        LevelPanel panel = Add<LevelPanel>(canvas, "LevelPanel");
        Transform root = Root(panel, true);
        Transform viewport = Node(Node(root, "ScrollView").transform, "Viewport").transform;
        panel.gridTsf = Node(viewport, "Grid").transform;
        panel.guideMask = Add<Image>(root, "guideMask").gameObject;
        panel.totalStarText = Add<Text>(root, "totalStarText");
        panel.buttonMain = Add<Button>(root, "buttonMain");
        panel.buttonMore = Add<Button>(root, "buttonMore");
        return panel;
    }

    static PlayPanel PlayPanel(Transform canvas, GameCtrl game)
    {
        PlayPanel panel = Add<PlayPanel>(canvas, "PlayPanel");
        Transform root = Root(panel, true);
        panel.spriteAudioOpen = Resources.Load<Sprite>("UI/Art/audio_open");
        panel.spriteAudioClose = Resources.Load<Sprite>("UI/Art/audio_close");
        panel.levelText = Add<Text>(root, "levelText");
        panel.barBg = Add<Image>(root, "barBg");
        panel.barBgTweenColor = panel.barBg.gameObject.AddComponent<uTweenColor>();
        panel.barBgTweenColor.enabled = false;
        panel.timeBar = Add<Image>(panel.barBg.transform, "timeBar");
        panel.timeText = Add<Text>(root, "timeText");
        panel.tipCountText = Add<Text>(root, "tipCountText");
        panel.buttonMain = Add<Button>(root, "buttonMain");
        panel.buttonReplay = Add<Button>(root, "buttonReplay");
        panel.buttonAudio = Add<Button>(root, "buttonAudio");
        panel.buttonAudioImage = panel.buttonAudio.gameObject.AddComponent<Image>();
        panel.buttonTip = Add<Button>(root, "buttonTip");
        panel.leftButtonPress = Add<ButtonPress>(root, "leftButtonPress");
        Wired(panel.leftButtonPress, "m_voidEvent").AddListener(() => game.UnitMove(-1f));
        panel.rightButtonPress = Add<ButtonPress>(root, "rightButtonPress");
        Wired(panel.rightButtonPress, "m_voidEvent").AddListener(() => game.UnitMove(1f));
        // The jump object carries both a Button and a ButtonDown. Only the ButtonDown's
        // m_voidEvent leads to UnitJump, and the Button's onClick gets no listener.
        Wired(Add<Button>(root, "jumpButton").gameObject.AddComponent<ButtonDown>(), "m_voidEvent").AddListener(game.UnitJump);
        // This guideMask shares its name with the one on LevelPanel, and buttonMain exists on the
        // level, play and result panels. A command picks among them with nth, as in "click
        // buttonMain 2".
        panel.maskObjects = new[] { Add<Image>(root, "guideMask").gameObject };
        panel.tipObjects = new[] { Add<Image>(root, "guideTip").transform };
        panel.closeGuideBtn = Add<Button>(root, "closeGuideBtn");
        return panel;
    }

    static ResultUI ResultPanel(Transform canvas)
    {
        ResultUI panel = Add<ResultUI>(canvas, "ResultUI");
        Transform root = Root(panel, true);
        panel.resultText = Add<Text>(root, "resultText");
        panel.starts = new[] { Add<Image>(root, "star1"), Add<Image>(root, "star2"), Add<Image>(root, "star3") };
        panel.buttonNext = Add<Button>(root, "buttonNext");
        panel.buttonMain = Add<Button>(root, "buttonMain");
        panel.buttonRestart = Add<Button>(root, "buttonRestart");
        panel.buttonStory = Add<Button>(root, "buttonStory");
        panel.selvilinGameItem = Add<SelviLinGameItem>(root, "selvilinGameItem");
        panel.selvilinGameItem.nameText = Add<Text>(panel.selvilinGameItem.transform, "nameText");
        panel.selvilinGameItem.button = panel.selvilinGameItem.gameObject.AddComponent<Button>();
        return panel;
    }

    static InfoPanel InfoPanel(Transform canvas)
    {
        InfoPanel panel = Add<InfoPanel>(canvas, "InfoPanel");
        Transform root = Root(panel, false);
        panel.nameVersionText = Add<Text>(root, "nameVersionText");
        panel.ideaText = Add<Text>(root, "ideaText");
        panel.buttonQQ = Add<Button>(root, "buttonQQ");
        Add<Button>(root, "buttonClose").onClick.AddListener(panel.Hide);
        return panel;
    }

    static TipUI TipPanel(Transform canvas)
    {
        TipUI panel = Add<TipUI>(canvas, "TipUI");
        Transform root = Root(panel, false);
        Add<Button>(root, "buttonClose").onClick.AddListener(panel.Hide);
        // Commands find this object by its name clickEmptyText, not by the field name.
        panel.clickEmptyButtonTtext = Add<Text>(root, "clickEmptyText");
        panel.lockImage = Add<Image>(root, "lockImage");
        panel.tipText = Add<Text>(root, "tipText");
        panel.freeTipButton = Add<Button>(root, "freeTipButton");
        panel.freeTipButtonText = Add<Text>(panel.freeTipButton.transform, "freeTipButtonText");
        return panel;
    }

    static StoryUI StoryPanel(Transform canvas)
    {
        StoryUI panel = Add<StoryUI>(canvas, "StoryUI");
        Transform root = Root(panel, false);
        panel.pageTSFs = new[] { Add<Image>(root, "page1").transform, Add<Image>(root, "page2").transform, Add<Image>(root, "page3").transform };
        panel.maskImage = Add<Image>(root, "maskImage", false);
        panel.nextButton = Add<Button>(root, "nextButton");
        panel.homeButton = Add<Button>(root, "homeButton");
        panel.rateButton = Add<Button>(root, "rateButton");
        return panel;
    }

    static ShopUI ShopPanel(Transform canvas)
    {
        ShopUI panel = Add<ShopUI>(canvas, "ShopUI");
        Transform root = Root(panel, false);
        panel.gridTsf = Node(root, "Grid").transform;
        ShopUIItem item = Add<ShopUIItem>(null, "ShopItem", false);
        item.priceText = Add<Text>(item.transform, "priceText");
        item.countText = Add<Text>(item.transform, "countText");
        item.buyButton = Add<Button>(item.transform, "buyButton");
        panel.shopItemPrefab = item.gameObject;
        return panel;
    }

    static GameObject LevelItemPrefab()
    {
        LevelItem item = Add<LevelItem>(null, "LevelItem", false);
        item.button = Add<Button>(item.transform, "button");
        item.levelText = Add<Text>(item.button.transform, "levelText");
        item.starRoot = Node(item.button.transform, "starRoot").transform;
        item.stars = new[] { Add<Image>(item.starRoot, "star1").gameObject, Add<Image>(item.starRoot, "star2").gameObject, Add<Image>(item.starRoot, "star3").gameObject };
        item.lockObj = Add<Image>(item.button.transform, "lock").gameObject;
        item.videoObj = Add<Image>(item.button.transform, "video").gameObject;
        item.guideMask = Add<Image>(item.transform, "levelGuideMask").gameObject;
        item.guideArrowLevel1 = Add<Image>(item.transform, "guideArrowLevel1").gameObject;
        item.guideArrowLevel2 = Add<Image>(item.transform, "guideArrowLevel2").gameObject;
        return item.gameObject;
    }

    static GameObject MessageTipPrefab()
    {
        MessageTipUI panel = Add<MessageTipUI>(null, "MessageTipUI", false);
        panel.tipText = Add<Text>(Root(panel, false), "messageTipText");
        return panel.gameObject;
    }

    /// <summary>A blank placeholder level: walk from the start to the goal.</summary>
    static GameObject LevelPrefab(string levelName)
    {
        GameLevel level = Add<GameLevel>(null, levelName, false);
        // start and target lie 8 units apart on y = -2. At UnitMovement's default speed of 3, that
        // takes about 2.7 seconds of steering.
        level.levelTime = 60;
        level.posTsf = Node(level.transform, "start").transform;
        level.posTsf.localPosition = new Vector3(-4f, -2f, 0f);
        level.posTarget = Node(level.transform, "target").transform;
        level.posTarget.localPosition = new Vector3(4f, -2f, 0f);
        EventResult result = level.gameObject.AddComponent<EventResult>();
        GameObject goal = Node(level.transform, "Goal");
        goal.transform.localPosition = level.posTarget.localPosition;
        // Goal sits on the target point, and its TriggerCollision's m_voidEvent calls this level's
        // EventResult.Win.
        goal.AddComponent<TriggerCollision>().m_voidEvent.AddListener(result.Win);
        return level.gameObject;
    }
}
