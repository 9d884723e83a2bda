/*
 * Builds the endless road as a forward-linked chain of pooled RoadStage objects and hands out
 * pooled coins. Start takes one stage as the chain head and then generates initLength more. Each
 * new stage sits 5 units ahead of the last one, at a random x in the configured range, linked
 * through nextStage and given the previous stage's colour. Pool slot 0 holds stages and slot 1
 * holds coins. An inactive object counts as free, and new instances get the player as their
 * recycle reference.
 */
using UnityEngine;
using DG.Tweening;

public class CurvyPointGenerator : MonoBehaviour, ItemPool<GameObject>.IsItemAvailable {
    [SerializeField]
    GameObject roadStagePrefab;

    [SerializeField]
    GameObject coinPrefab;

    GameObject[] prefabs;
    ItemPool<GameObject> roadItemPool;

    [SerializeField]
    int initLength = 20;

    [SerializeField]
    Transform lastPoint;
    RoadStage lastStage;

    [SerializeField]
    Vector3 curvySegmentRangeStart;
    [SerializeField]
    Vector3 curvySegmentRangeEnd;

    RoadStage startStage;
    int generatedStages = 0;

    public float floaterRatio = 0.7f;

    [SerializeField]
    int floaterStartStageIndex = 30;

    [SerializeField]
    RangeFloatSerializable floaterDurationRange = new RangeFloatSerializable
    {
        start = 1,
        length = 1,
    };

    void Awake()
    {
        prefabs = new GameObject[] {
            roadStagePrefab,
            coinPrefab,
        };
        // initLength + 1 matches the number of stages Start takes from the pool: the head plus
        // initLength generated ones.
        roadItemPool = new ItemPool<GameObject>(prefabs.Length, initLength + 1, this);
    }

    void Start()
    {
        GameController.Instance.onPlayerReady += OnPlayerReady;

        lastStage = GetFreeRoadStage().GetComponent<RoadStage>();
        lastPoint.transform.position = lastPoint.position;
        startStage = lastStage;
        startStage.nextStage = null;
        startStage.StartSetMainColor(RoadStage.GetRandomStageColor());
        generatedStages = 0;
        for (int i = 0; i < initLength; i++)
        {
            GenerateNextPoint();
        }
    }

    void OnPlayerReady(GameController sender, PlayerBase player)
    {
        foreach (var roadItemArray in roadItemPool.Items)
        {
            foreach (var roadItem in roadItemArray)
            {
                // Covers both stages and coins created before the player existed; later instances
                // get the player in GetFreeRoadItem.
                roadItem.GetComponent<AutoRecycleBehindGameObject>().theObject = player.transform;
            }
        }
    }

    public void GenerateNextPoint()
    {
        var startPoint = lastPoint.position;
        // Clearing x stops lateral offsets from adding up; only z advances, by 5. Example: tail at
        // (3,0,40) gives base (0,0,45), then a fresh random x.
        startPoint.x = 0;
        GenerateNewPoint(startPoint + Vector3.forward * 5);
    }

    RoadStage GenerateNewPoint(Vector3 basePoint)
    {
        basePoint.x += this.RandomRange (curvySegmentRangeStart.x, curvySegmentRangeEnd.x);
        Vector3 direction = Vector3.zero;

        var roadStage = GetFreeRoadStage();
        roadStage.nextStage = null;
        // The tail's colour is read before relinking so the new stage continues it.
        var stageColor = lastStage.MainColor;
        lastStage.nextStage = roadStage;
        lastStage = roadStage;

        lastPoint = roadStage.transform;
        lastPoint.transform.localPosition = basePoint;
        lastPoint.transform.localEulerAngles = direction;
        roadStage.transform.position = lastPoint.position;
        roadStage.transform.localEulerAngles = direction;
        roadStage.gameObject.SetActive(true);
        // The stage may be a reused instance; OnReset hides its holo and clears its centre's hit
        // flag.
        roadStage.BroadcastMessage("OnReset");
        roadStage.StartSetMainColor(stageColor);

        generatedStages++;
        // Floating needs more than floaterStartStageIndex stages generated and a roll above 100 *
        // floaterRatio, which is above 70 with the default 0.7.
        if (generatedStages > floaterStartStageIndex && this.RandomRange(0, 100) > 100 * floaterRatio)
        {
            roadStage.StartFloat(this.RandomRange(floaterDurationRange.start, floaterDurationRange.end));
        }

        return roadStage;
    }

    public Coin CreateNewCoinAt(RoadStage roadStage)
    {
        var coin = GetFreeRoadItem(1).GetComponent<Coin>();
        coin.gameObject.SetActive(true);
        coin.transform.position = roadStage.transform.position;
        coin.BroadcastMessage("OnReset");
        // The coin hops to y 1.5 and settles at 1 over 0.5, then snaps above the stage's Stage
        // child and follows it, so it stays with a floating stage.
        coin.transform.DOMoveY(1.5f, 0.3f).onComplete = () =>
        {
            coin.transform.DOMoveY(1f, 0.2f).onComplete = () =>
            {
                var position = roadStage.Stage.position;
                position.y = 1;
                coin.transform.position = position;
                coin.StartFollow(roadStage.Stage);
            };
        };
        return coin;
    }

    RoadStage GetFreeRoadStage()
    {
        return GetFreeRoadItem(0).GetComponent<RoadStage>();
    }

    GameObject GetFreeRoadItem(int prefabIndex)
    {
        // Null means no inactive instance of that kind, so a new one is instantiated and
        // registered in the same slot.
        var item = roadItemPool.GetAvailableItem(prefabIndex);
        if (item == null)
        {
            item = Instantiate(prefabs[prefabIndex], Vector3.zero, Quaternion.identity);
            roadItemPool.PushNewItemInstance(prefabIndex, item);

            // If no player exists yet, OnPlayerReady sets the reference later.
            if (GameController.Instance.player != null)
            {
                item.GetComponent<AutoRecycleBehindGameObject>().theObject = GameController.Instance.player.transform;
            }
        }
        return item;
    }

    bool ItemPool<GameObject>.IsItemAvailable.IsItemAvailable(GameObject item)
    {
        return !item.activeSelf;
    }
}
