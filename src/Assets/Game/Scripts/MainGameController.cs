/*
 * Runs one play session. MainGameController is a static facade that forwards to the scene's
 * CurvyMainGameController. On wake the controller restores the saved player and stage names, then
 * shows only the home panel and subscribes to GameController. PrepareGameSprites sets the Inited
 * state and, 0.6 s later, positions the view generators, spawns the player and sets PrepareThings;
 * Play then turns on gravity. When the player is ready it starts the follows, view generation and
 * the game. On the Over state it saves records, reports them and shows the game-over panel one
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;
using DG.Tweening;

public class MainGameController
{
    /// <summary>
    /// Forwards to the controller's static Instance, which stays null until that controller's Awake
    /// has run.
    /// </summary>
    public static CurvyMainGameController Instance
    {
        get
        {
            return CurvyMainGameController.Instance;
        }
    }

    public static string CachedPlayerName
    {
        get
        {
            return CurvyMainGameController.CachedPlayerName;
        }
    }

    public static string CachedStageName
    {
        get
        {
            return CurvyMainGameController.CachedStageName;
        }
    }
}

public class CurvyMainGameController : MonoBehaviour
{
    public HomePanel homePanel;
    public GameHUD gameHUD;
    public SkinPanel skinPanel;
    public AlertPanel alertPanel;
    public UnlockAlert unlockAlert;
    public GameOverPanel gameOverPanel;

    public GameObject mainCamera;

    // 赛道
    public CurvyPointGenerator roadPath;
    
    // 赛道上生成物体
    public ViewsGeneratorManager viewsGenerators;
    
    // 镜头跟随组件
    public TargetFollow playerCameraFocusPoint;

    [SerializeField]
    string playerPrefabResourcesPath = "Prefabs/Players/";
    
    /// <summary>
    /// Static, so the loaded prefab survives scene reloads; PreparePlayer loads from Resources only
    /// while this is null.
    /// </summary>
    static GameObject cachedPlayerPrefab;

    [SerializeField]
    string stagePrefabResourcesPath = "Prefabs/Stages/";

    /// <summary>
    /// Static stage prefab cache; PrepareStage loads from Resources only while this is null.
    /// </summary>
    static GameObject cachedStagePrefab;

    /// <summary>
    /// Applied to Physics.gravity only by Play; Start sets gravity to zero until then.
    /// </summary>
    [SerializeField]
    Vector3 gameGravity = Vector3.zero;

    [SerializeField]
    string defaultPlayerName;
    [SerializeField]
    string defaultStageName;

    /// <summary>
    /// Distance along +Z where view generation starts; the default 100 gives the position (0, 0,
    /// 100).
    /// </summary>
    [SerializeField]
	float viewGeneratorInitPosition = 100;
    /// <summary>
    /// Filled by PreparePlayer with exactly one spawned player; GameOver and the player-ready
    /// handler loop over it.
    /// </summary>
    PlayerBase[] players;

	public ScoreAdditionAnim scoreAdditionAnim;
	public MoneyAdditionAnim moneyAdditionAnim;

	#region Singleton Pattern

    /// <summary>
    /// Holds whichever controller ran Awake most recently.
    /// </summary>
    public static CurvyMainGameController Instance { get; private set; }

    public static string DreamloTopScoreLeaderboardId = "YOUR_DREAMLO_LEADERBOARD_ID";
    public static string TopScoreLeaderboardId = "YOUR_TOP_SCORE_LEADERBOARD_ID";

    /// <summary>
    /// Persists the chosen player prefab name through PlayerSettingRW; Awake sets it to
    /// defaultPlayerName when it is empty.
    /// </summary>
    public static string CachedPlayerName
    {
        get
        {
            return PlayerSettingRW.GetPlayerString("CachedPlayerName");
        }
        set
        {
            PlayerSettingRW.SetPlayerValue("CachedPlayerName", value);
        }
    }

    public static string CachedStageName
    {
        get
        {
            return PlayerSettingRW.GetPlayerString("CachedStageName");
        }
        set
        {
            PlayerSettingRW.SetPlayerValue("CachedStageName", value);
        }
    }

    #endregion

    #region Unity Function

    void Awake()
    {
        Instance = this;

        // Defaults are written only when nothing is saved yet, so a stored choice wins over the
        // inspector values.
        if(string.IsNullOrEmpty(CachedPlayerName))
        {
            CachedPlayerName = defaultPlayerName;
        }
        if(string.IsNullOrEmpty(CachedStageName))
        {
            CachedStageName = defaultStageName;
        }
    }
    void Start()
    {
        // Only the home panel starts visible; the HUD, game-over panel, skin panel and unlock
        // alert are hidden.
        gameHUD.gameObject.SetActive(false);
        gameOverPanel.gameObject.SetActive(false);
        homePanel.gameObject.SetActive(true);

        // 点击未解锁皮肤时的回调，一般用于弹出解锁面板
        skinPanel.onLockedSkinItemClick += OnLockedSkinItemClick;
        skinPanel.ClosePanel();

        unlockAlert.gameObject.SetActive(false);


        // Gravity stays off until Play switches it to gameGravity.
        Physics.gravity = Vector3.zero;

        // 游戏状态变化回调
        GameController.Instance.onGameStateChanged += GameController_Instance_onGameStateChanged;
        // 角色都就位后的回调
        GameController.Instance.onPlayerReady += GameController_Instance_onPlayerReady;
    }

    // 游戏启动
    public void Play()
    {
        // Acts only in the PrepareThings state, so a call before PrepareGameSprites' delayed step
        // finishes does nothing. It also resets ColorDoor.scoreAddition to 1.
        if(GameController.Instance.State == GameController.GameState.PrepareThings)
        {
			ColorDoor.scoreAddition = 1;
            Physics.gravity = gameGravity;
        }
    }

    private void UpdatePlayersSpeed()
    {
    }

    public void UpPlayersSpeed()
    {
    }

    void OnDestroy()
    {
        // Unsubscribes only if GameController still exists, because it may be destroyed first.
        if(GameController.Instance!=null)
        {
            // 游戏状态变化回调
            GameController.Instance.onGameStateChanged -= GameController_Instance_onGameStateChanged;
            // 角色都就位后的回调
            GameController.Instance.onPlayerReady -= GameController_Instance_onPlayerReady;
        }
    }

    #endregion

    #region Event Handler

    void OnLockedSkinItemClick(SkinPanel sender, GameSkinItemBase skinItem)
    {
    	unlockAlert.ShowAlert(skinItem);
    }

    void GameController_Instance_onPlayerReady(GameController sender, PlayerBase player)
    {
        // 广播玩家准备好的事件
        foreach (var p in players)
        {
            p.BroadcastMessage("OnGameStart", SendMessageOptions.DontRequireReceiver);
        }
        // 配置镜头
        viewsGenerators.GetComponent<TargetFollow>().StartFollow(player.transform);
        // 开始让对象进来
        viewsGenerators.StartGenerateViews();
        // 开始游戏
        GameController.Instance.StartGame();

        // The camera focus point captures its offset from the player here as well, then trails it
        // each frame.
        playerCameraFocusPoint.StartFollow(player.transform);

        gameHUD.gameObject.SetActive(true);
        Destroy(homePanel);

    }

    void GameController_Instance_onGameStateChanged(GameController sender, GameController.GameState oldState, GameController.GameState currentState)
    {
        // Only the change into Over is handled; every other state change is ignored.
        if (currentState == GameController.GameState.Over)
        {
            // 进入结束状态
            bool newRecord = false;
            // Compared before writing; BestScoreRecord's setter also ignores any value that is not
            // above the stored one.
            if (gameHUD.Score > PlayerWarehouse.BestScoreRecord)
            {
                newRecord = true;
                PlayerWarehouse.BestScoreRecord = gameHUD.Score;
                // Reported only on a new best, for example a score of 120 over a stored best of
                // 100.
                TryReportScore(GameAppConfig.LeaderboardIdTopScore, GameAppConfig.DreamloLeaderboardIdTopScore, gameHUD.Score);
            }
            // A new best combo is saved and reported but does not set newRecord; only the score
            // does.
            if (gameHUD.Combo > PlayerWarehouse.BestComboRecord)
            {
                PlayerWarehouse.BestComboRecord = gameHUD.Combo;
                TryReportScore(GameAppConfig.LeaderboardIdCombo, GameAppConfig.DreamloLeaderboardIdCombo, gameHUD.Combo);
            }
            // Every finished run adds its score to the running total, whether or not it set a
            // record.
            PlayerWarehouse.PlayerTotalScore += gameHUD.Score;
            // displayResult
            this.DelayInvoke(1, delegate ()
            {
                // The delegate captures newRecord and opens the panel one second after the Over
                // state.
                gameOverPanel.ShowPanel(newRecord);
            });
        }
    }
    #endregion
    /// <summary>
    /// Posts the value to the Dreamlo board and to the active Social platform, but only when
    /// Social.Active is set. Any exception is logged and swallowed, so game-over handling
    /// continues.
    /// </summary>
    void TryReportScore(string normalLeaderboardId, string dreamloLeaderboardId, int value)
    {
        try
        {
            if (Social.Active != null)
            {
                DreamloSocialPlatform.Instance.ReportScore(value, dreamloLeaderboardId, null);
                Social.Active.ReportScore(value, normalLeaderboardId, (bool suc) => { });
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    #region Public Function



    public void GameOver()
    {
        // Stops view generation and sends OnGameOver to each player. It then passes the state
        // change to GameController, whose Over notification triggers the record handling above.
        viewsGenerators.StopGenerateViews();

        foreach (var p in players)
        {
            p.BroadcastMessage("OnGameOver", SendMessageOptions.DontRequireReceiver);
        }
        GameController.Instance.GameOver();
    }

    /// <summary>
    /// 设置舞台环境
    /// </summary>
    public void PrepareStage(GameObject newSkinPrefab = null)
    {
        // A passed prefab replaces the cache, and its name is saved for later sessions.
        if (newSkinPrefab != null)
        {
            cachedStagePrefab = newSkinPrefab;
            CachedStageName = newSkinPrefab.name;
        }

        // With nothing cached, loads the prefab from stagePrefabResourcesPath with CachedStageName
        // appended.
        if (cachedStagePrefab == null)
        {
            cachedStagePrefab = Resources.Load<GameObject>(stagePrefabResourcesPath + CachedStageName);
        }
    }
    /// <summary>
    /// 设置玩家的皮肤
    /// </summary>
    public void PreparePlayer(GameObject newPlayerPrefab = null)
    {
        if(newPlayerPrefab!=null)
        {
            cachedPlayerPrefab = newPlayerPrefab;
            CachedPlayerName = newPlayerPrefab.name;
        }
        if (cachedPlayerPrefab == null)
        {
            cachedPlayerPrefab = Resources.Load<GameObject>(playerPrefabResourcesPath + CachedPlayerName);
        }

        // Earlier player objects are destroyed first, so only the new one remains.
        if(players!=null && players.Length>0)
        {
            // 销毁
            foreach (var p in players)
            {
                Destroy(p.gameObject);
            }
        }
        
        // The prefab needs a PlayerBase on its root. OnSpawn is broadcast without
        // DontRequireReceiver, so Unity reports an error if no receiver exists, and then the
        // player is registered with GameController.
        var player = Instantiate(cachedPlayerPrefab).GetComponent<PlayerBase>();
        player.BroadcastMessage("OnSpawn");
        GameController.Instance.RegistPlayer(player);

        players = new PlayerBase[]
        {
            player
        };
    }

    public void PrepareGameSprites()
    {
        // The state moves to Inited at once. After 0.6 s the delayed step resets
        // RoadStage.triggerCenters, positions the generators, spawns the player and moves to
        // PrepareThings, the state Play requires.
        GameController.Instance.SetGameState(GameController.GameState.Inited);

        this.DelayInvoke(0.6f, delegate {
            RoadStage.triggerCenters = 0;
			viewsGenerators.InitGeneratePosition(Vector3.forward * viewGeneratorInitPosition);
            PreparePlayer();
            GameController.Instance.SetGameState(GameController.GameState.PrepareThings);
        });
        
    }
    #endregion
}
