// The part that Unity's player does: builds the game's prefabs and its scene "Main" (blank art), loads it, runs frames and passes typed input on.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1 / 60f;

    /// <summary>
    /// Set by Load to the inactive "Assets" holder. Skin later finds ball and stage templates under
    /// it by name, so each name passed to Skin must match a direct child made in Load.
    /// </summary>
    static Transform assets;
    /// <summary>
    /// Assigned each time BuildMain runs, so Screen always reads the canvas of the most recently
    /// built Main scene.
    /// </summary>
    static Transform canvas;
    /// <summary>
    /// Prefab templates built once in Load under the holder. BuildMain hands them to scene
    /// components, so Load has to run before the scene is built.
    /// </summary>
    static GameObject roadStage, coin, explosion, tips, colorDoor, bonusDoor, blockDoor;

    public static void Main()
    {
        // Load registers the resources and the "Main" scene and then loads it, so commands always
        // act on a built scene.
        Load();
        string line;
        // Reading stops at end of input or at a line that trims to "quit". Nothing catches parse
        // or lookup failures, so a malformed command ends the loop with an exception.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // The limit of four pieces keeps the rest of the line in the last piece. "send Coin
            // Method hello world" gives the argument "hello world", and runs of spaces between the
            // first words are dropped.
            var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            // A blank line maps to "" and falls through to the help text.
            switch (words.Length > 0 ? words[0] : "")
            {
                case "frames":
                    Frames(int.Parse(words[1]));
                    break;
                case "key":
                    // Key names are parsed ignoring case. "key space 10" holds KeyCode.Space for
                    // 10 frames and releases it before the next command.
                    var key = Enum.Parse<KeyCode>(words[1], true);
                    Engine.SetKey(key, true);
                    Frames(int.Parse(words[2]));
                    Engine.SetKey(key, false);
                    break;
                case "touch":
                    // One touch with the given phase and screen position lasts exactly one frame.
                    // The call to SetTouches with no arguments then leaves no touches. Example:
                    // "touch moved 120 300".
                    Engine.SetTouches(new Touch { phase = Enum.Parse<TouchPhase>(words[1], true), position = new Vector2(float.Parse(words[2]), float.Parse(words[3])), deltaTime = FrameTime });
                    Frames(1);
                    Engine.SetTouches();
                    break;
                case "send":
                    // The optional fourth word is passed as a string argument, or null when
                    // absent. Find only sees active objects, so messages cannot reach the inactive
                    // templates.
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "screen":
                    Console.WriteLine(Screen());
                    break;
                default:
                    Console.WriteLine("commands: frames N | key K N | touch PHASE X Y | send OBJECT METHOD [ARG] | screen | quit");
                    break;
            }
        }
    }

    public static void Frames(int count)
    {
        // A count of zero or less runs no frames.
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(FrameTime);
        }
    }

    public static GameObject Find(string name)
    {
        // activeInHierarchy excludes everything under the inactive "Assets" holder, so a name
        // shared with a template, such as "Door", resolves to the live scene object. First throws
        // InvalidOperationException when nothing matches.
        return Engine.objects.First(go => go.name == name && go.activeInHierarchy);
    }

    public static string Screen()
    {
        // Gives one line per direct canvas child whose own active flag is set, listing its Text
        // components as name=value. For example, "GameHUD: Score=12, Money=3".
        return string.Join("\n", canvas.children.Where(panel => panel.gameObject.activeSelf)
            .Select(panel => panel.name + ": " + string.Join(", ", panel.GetComponentsInChildren<Text>().Select(text => text.name + "=" + text.text))));
    }

    public static void Load()
    {
        var holder = new GameObject("Assets");
        // The holder stays inactive, so the templates under it do not run as live objects.
        // DontDestroyOnLoad keeps them when Main is loaded again.
        holder.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(holder);
        assets = holder.transform;
        foreach (var name in new[] { "DefaultBall", "FireBall" })
        {
            // Both balls get the full player component set and are registered as
            // "Prefabs/Players/<name>". The names match defaultPlayerName "DefaultBall" and the
            // two skin items.
            var ball = Make(name, assets, typeof(PlayerBase), typeof(PlayerOnRoad), typeof(PlayerJump), typeof(Playermovement), typeof(Rigidbody), typeof(AudioSource));
            ball.tag = "Player";
            ball.transform.localPosition = new Vector3(0, 3, 0);
            Box(ball, 1, 1, 1);
            // Set assigns fields by name through Engine.SetField, so each string must match a
            // field name on that component exactly.
            Set(ball.GetComponent<Playermovement>(), "touchMoveHorizontalScale", 0.02f);
            Engine.AddResource("Prefabs/Players/" + name, ball);
        }
        // Registered under the name that defaultStageName refers to and that the "DefaultStage"
        // skin looks up.
        Engine.AddResource("Prefabs/Stages/DefaultStage", Make("DefaultStage", assets, typeof(RoadConfig)));

        roadStage = Make("RoadStage", assets, typeof(RoadStage), typeof(AudioSource), typeof(AutoRecycleBehindGameObject));
        // With z on and behindDistance.z 10, a road piece deactivates once its target is more than
        // 10 units ahead of it on z. theObject is not assigned here.
        Set(roadStage.GetComponent<AutoRecycleBehindGameObject>(), "z", true, "behindDistance", new Vector3(0, 0, 10));
        var platform = Make("Platform", roadStage.transform, typeof(ReverseFloater), typeof(Renderer));
        platform.tag = "Jumper";
        // The floater starts disabled, the same state its OnReset leaves it in.
        platform.GetComponent<ReverseFloater>().enabled = false;
        Box(platform, 3, 1, 3);
        var center = Make("Center", platform.transform, typeof(RoadStageCenter), typeof(SpriteRenderer));
        Box(center, 0.2f, 3, 3);
        Set(center.GetComponent<RoadStageCenter>(), "centerSprite", center.GetComponent<SpriteRenderer>());
        Set(roadStage.GetComponent<RoadStage>(), "stage", platform.transform, "stageCenter", center.GetComponent<RoadStageCenter>(),
            "holo", Make("Holo", roadStage.transform, typeof(Renderer)));

        coin = Make("Coin", assets, typeof(Coin), typeof(TargetFollow), typeof(AutoRecycleBehindGameObject));
        Box(coin, 1, 1, 1);
        Set(coin.GetComponent<AutoRecycleBehindGameObject>(), "z", true, "behindDistance", new Vector3(0, 0, 10));
        Set(coin.GetComponent<Coin>(), "coin", Make("CoinModel", coin.transform), "collectionAnim", Make("CollectionAnim", coin.transform));

        explosion = Make("Explosion", assets, typeof(ParticleSystem));
        tips = Make("TipsPanel", assets, typeof(TipsPanel));

        // ColorDoor is an empty parent with two children, the wide Door (6 by 20 by 0.5) and the
        // narrower DoorCenter. DoorCenter is given a reference to its sibling door.
        colorDoor = Make("ColorDoor", assets);
        var door = Make("Door", colorDoor.transform, typeof(ColorDoor), typeof(Renderer), typeof(AudioSource));
        Box(door, 6, 20, 0.5f);
        var doorCenter = Make("DoorCenter", colorDoor.transform, typeof(DoorCenter), typeof(Renderer));
        Box(doorCenter, 1.5f, 20, 2);
        Set(doorCenter.GetComponent<DoorCenter>(), "door", door.GetComponent<ColorDoor>());

        bonusDoor = Make("BonusDoor", assets);
        // The handler components sit on the same Door object as BonusDoor and BonusGenerator.
        var bonus = Make("Door", bonusDoor.transform, typeof(BonusDoor), typeof(BonusGenerator), typeof(BonusHandlerGameOver),
            typeof(BonusHandlerMoney), typeof(BonusHandlerScore), typeof(Renderer));
        Box(bonus, 6, 20, 0.5f);
        Set(bonus.GetComponent<BonusDoor>(), "questionMark", Make("QuestionMark", bonus.transform));

        blockDoor = Make("BlockDoor", assets, typeof(BlockDoor));
        Box(blockDoor, 1.5f, 20, 0.5f);

        // LoadScene comes last because the builder BuildMain reads the templates created above.
        Engine.AddScene("Main", BuildMain);
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Builds every object of the Main scene and wires each one into a field of
    /// CurvyMainGameController or of another scene component.
    /// </summary>
    static void BuildMain()
    {
        Make("GameController", null, typeof(GameController));
        Make("GameAppDelegate", null, typeof(GameAppDelegate));
        var main = Make("CurvyMainGameController", null, typeof(CurvyMainGameController)).GetComponent<CurvyMainGameController>();
        // Gravity is 20 units per second squared downward. The player and stage names must match
        // resources registered in Load.
        Set(main, "gameGravity", new Vector3(0, -20, 0), "defaultPlayerName", "DefaultBall", "defaultStageName", "DefaultStage");

        var road = Make("Road", null, typeof(CurvyPointGenerator));
        // Road segments are placed within -1 to 1 on x. LastPoint is a child transform of the
        // road.
        Set(road.GetComponent<CurvyPointGenerator>(), "roadStagePrefab", roadStage, "coinPrefab", coin, "lastPoint", Make("LastPoint", road.transform).transform,
            "curvySegmentRangeStart", new Vector3(-1, 0, 0), "curvySegmentRangeEnd", new Vector3(1, 0, 0));
        main.roadPath = road.GetComponent<CurvyPointGenerator>();

        var views = Make("ViewsGeneratorManager", null, typeof(ViewsGeneratorManager), typeof(TargetFollow));
        var generator = Make("ViewsGenerator", views.transform, typeof(ViewsGenerator));
        // The x argument becomes the spread of spawn positions, from -x to +x. Both doors spread
        // over ±2 and the block door over ±4.
        AddView(generator, colorDoor, 2);
        AddView(generator, bonusDoor, 2);
        AddView(generator, blockDoor, 4);
        main.viewsGenerators = views.GetComponent<ViewsGeneratorManager>();

        main.mainCamera = Make("MainCamera", null, typeof(TargetFollow));
        // The camera starts 6 units up and 8 units behind the origin.
        main.mainCamera.transform.localPosition = new Vector3(0, 6, -8);
        main.playerCameraFocusPoint = main.mainCamera.GetComponent<TargetFollow>();

        var moneyAnim = Make("MoneyAdditionAnim", null, typeof(MoneyAdditionAnim));
        Set(moneyAnim.GetComponent<MoneyAdditionAnim>(), "explosionPrefab", explosion, "explosionParent", moneyAnim.transform);
        main.moneyAdditionAnim = moneyAnim.GetComponent<MoneyAdditionAnim>();

        canvas = Make("Canvas", null, typeof(Canvas)).transform;
        canvas.localPosition = new Vector3(0, 1000, 0);

        var home = Make("HomePanel", canvas, typeof(HomePanel));
        var ballz = Make("BallzButton", home.transform);
        Label(Make("Badge", ballz.transform), "Text", "");
        // The start button is a Text object, so Screen lists it as "StartButton=Start".
        Set(home.GetComponent<HomePanel>(), "startButton", Label(home, "StartButton", "Start").gameObject, "topButtons", Make("TopButtons", home.transform),
            "bottomButtons", Make("BottomButtons", home.transform), "ballzButton", ballz, "tipsPanelPrefab", tips,
            "godmodeButton", Make("GodModeButton", home.transform, typeof(Button)).GetComponent<Button>(),
            "godModePanel", Make("GodModePanel", home.transform, typeof(GodModePanel)).GetComponent<GodModePanel>());
        main.homePanel = home.GetComponent<HomePanel>();

        var hud = Make("GameHUD", canvas, typeof(GameHUD));
        Set(hud.GetComponent<GameHUD>(), "scoreText", Label(hud, "Score", ""), "moneyText", Label(hud, "Money", ""));
        main.gameHUD = hud.GetComponent<GameHUD>();

        var scoreAnim = Make("ScoreAdditionAnim", canvas, typeof(ScoreAdditionAnim));
        // Created inactive, so Screen leaves it out until something activates it.
        scoreAnim.SetActive(false);
        Set(scoreAnim.GetComponent<ScoreAdditionAnim>(), "explosionPrefab", explosion, "explosionParent", scoreAnim.transform,
            "scoreAddtionText", Label(scoreAnim, "Addition", ""));
        main.scoreAdditionAnim = scoreAnim.GetComponent<ScoreAdditionAnim>();

        var skins = Make("SkinPanel", canvas, typeof(SkinPanel));
        var balls = Make("Balls", skins.transform, typeof(SkinCollectionView));
        // A price of 0 makes a skin count as unlocked by GameSkinItemBase. FireBall at 50 stays
        // locked until UnlockAlert spends that much money.
        Skin(balls, "DefaultBall", typeof(BallSkinItem), 0);
        Skin(balls, "FireBall", typeof(BallSkinItem), 50);
        var stages = Make("Stages", skins.transform, typeof(SkinCollectionView));
        Skin(stages, "DefaultStage", typeof(GameSkinItemBase), 0);
        Label(skins, "Money", "").gameObject.AddComponent<ObserveMoneyCountText>();
        main.skinPanel = skins.GetComponent<SkinPanel>();
        main.skinPanel.ballsContent = balls.transform;
        main.skinPanel.stagesContent = stages.transform;

        // AlertPanel and UnlockAlert share one object because UnlockAlert calls
        // GetComponent<AlertPanel>() on itself.
        var alert = Make("AlertPanel", canvas, typeof(AlertPanel), typeof(UnlockAlert), typeof(Button));
        var box = Make("Panel", alert.transform);
        Set(alert.GetComponent<AlertPanel>(), "panel", box.transform, "itemContainer", Make("Item", box.transform).transform,
            "titleText", Label(box, "Title", ""), "tipsText", Label(box, "Tips", ""), "confirmText", Label(box, "Confirm", ""));
        main.alertPanel = alert.GetComponent<AlertPanel>();
        main.unlockAlert = alert.GetComponent<UnlockAlert>();

        var over = Make("GameOverPanel", canvas, typeof(GameOverPanel));
        main.gameOverPanel = over.GetComponent<GameOverPanel>();
        main.gameOverPanel.rankButton = Make("RankButton", over.transform, typeof(Button)).GetComponent<Button>();
        main.gameOverPanel.replayButton = Make("ReplayButton", over.transform, typeof(Button)).GetComponent<Button>();
        main.gameOverPanel.shareButton = Make("ShareButton", over.transform, typeof(Button)).GetComponent<Button>();
        main.gameOverPanel.rateButton = Make("RateButton", over.transform, typeof(Button)).GetComponent<Button>();
        main.gameOverPanel.scoreText = Label(over, "Score", "");
        main.gameOverPanel.topScoreText = Label(over, "BestScore", "");
        main.gameOverPanel.newRecordLabel = Label(over, "NewRecord", "New record!").gameObject;
        main.gameOverPanel.moneyLabel = Make("MoneyLabel", over.transform, typeof(AudioSource));
        main.gameOverPanel.shareRewardMark = Label(over, "ShareRewardMark", "Share +100").gameObject;
        main.gameOverPanel.rateRewardMark = Label(over, "RateRewardMark", "Rate +100").gameObject;
        main.gameOverPanel.enabledReward = true;
    }

    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root.
        go.transform.SetParent(parent);
        // Components are added in the order given.
        foreach (var type in types)
        {
            go.AddComponent(type);
        }
        return go;
    }

    static Text Label(GameObject parent, string name, string text)
    {
        var label = Make(name, parent.transform, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static void Box(GameObject go, float x, float y, float z)
    {
        // Sizes the collider to x by y by z units, so Box(door, 6, 20, 0.5f) gives a slab 6 wide,
        // 20 tall and 0.5 deep.
        go.AddComponent<Collider>().size = new Vector3(x, y, z);
    }

    static void Set(UnityEngine.Object target, params object[] fields)
    {
        // Arguments alternate name, value. An odd count throws IndexOutOfRangeException, and a
        // name that is not a string throws InvalidCastException.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.SetField(target, (string)fields[i], fields[i + 1]);
        }
    }

    static void AddView(GameObject generator, GameObject prefab, float x)
    {
        // Each call adds another ViewGeneratorConfig to the same generator object, one per prefab.
        var config = generator.AddComponent<ViewGeneratorConfig>();
        config.prefab = prefab;
        config.minViewDistance = 8;
        // start 1 with length 1 makes the interval run from 1 to 2 through
        // RangeFloatSerializable.end.
        config.generateTimeInterval = new RangeFloatSerializable { start = 1, length = 1 };
        config.positionAdditionStart = new Vector3(-x, 0, 0);
        config.positionAdditionEnd = new Vector3(x, 0, 0);
    }

    static void Skin(GameObject content, string name, Type type, int price)
    {
        // SkinItem makes the item clickable. The second type supplies the GameSkinItemBase that
        // the Set call below finds.
        var item = Make(name, content.transform, typeof(SkinItem), type);
        var lockLabel = Make("LockLabel", item.transform, typeof(LockLabelShareToSns));
        Label(lockLabel, "Price", price.ToString());
        Set(item.GetComponent<GameSkinItemBase>(), "skinPrefab", assets.Find(name).gameObject, "price", price, "lockLabel", lockLabel);
    }
}
