/*
 * Spawns scenery from pooled prefabs, with one pool slot per ViewGeneratorConfig on this object.
 * Each LateUpdate while enabled advances a timer. Once the interval is due, it picks a config at
 * random and moves this transform to a random local offset inside that config's box. It spawns
 * there only if the spot is at least minViewDistance from the previous spawn. New views get an
 * AutoRecycleBehindGameObject using recycleDistance along z and the player as reference.
 */
using UnityEngine;

public class ViewsGenerator : MonoBehaviour, ItemPool<GameObject>.IsItemAvailable
{
    ViewGeneratorConfig[] viewsPrefabs;
    ItemPool<GameObject> viewsPool;

    [SerializeField]
    float recycleDistance = 240;

    Vector3 lastViewPosition;
    float generateViewTimer = 0f;
    float nextGenerateTimeInvertal = 1;

    void Awake()
    {
        viewsPrefabs = GetComponents<ViewGeneratorConfig>();
        viewsPool = new ItemPool<GameObject>(viewsPrefabs.Length, 10, this);
        lastViewPosition = transform.position;
    }

    void Start()
    {
        GameController.Instance.onPlayerReady += OnPlayerReady;
    }

    public bool IsItemAvailable(GameObject item)
    {
        return !item.activeSelf;
    }

    public void StartGenerateViews()
    {
        enabled = true;
    }

    public void StopGenerateViews()
    {
        enabled = false;
    }

    void GenerateView()
    {
        generateViewTimer += Time.deltaTime;
        // If the spot proves too close, the timer is not reset, so a new random spot is tried
        // every later frame until one fits.
        if (generateViewTimer >= nextGenerateTimeInvertal)
        {
            // The config index doubles as the pool slot, so config order and slots stay aligned.
            var viewIndex = this.RandomRange(0, viewsPrefabs.Length);
            var randomViewConfig = viewsPrefabs[viewIndex];
            var additionToStartPosition = new Vector3
            {
                x = this.RandomRange(randomViewConfig.positionAdditionStart.x, randomViewConfig.positionAdditionEnd.x),
                y = this.RandomRange(randomViewConfig.positionAdditionStart.y, randomViewConfig.positionAdditionEnd.y),
                z = this.RandomRange(randomViewConfig.positionAdditionStart.z, randomViewConfig.positionAdditionEnd.z),
            };
            // Position is replaced, not added to, so offsets never accumulate: world position is
            // the parent's plus one fresh offset.
            transform.localEulerAngles = Vector3.zero;
            transform.localPosition = additionToStartPosition;

            if (Vector3.Distance(transform.position, lastViewPosition) < randomViewConfig.minViewDistance)
            {
                return;
            }
            generateViewTimer = 0;
            nextGenerateTimeInvertal = this.RandomRange(randomViewConfig.generateTimeInterval.start, randomViewConfig.generateTimeInterval.end);

            var view = viewsPool.GetAvailableItem(viewIndex);
            if (view == null)
            {
                view = Instantiate(randomViewConfig.prefab);
                viewsPool.PushNewItemInstance(viewIndex, view);

                var recycle = view.GetComponent<AutoRecycleBehindGameObject>();
                // Prefabs without a recycler get one watching z only; an existing one keeps its
                // axis flags but still gets recycleDistance.
                if (recycle == null)
                {
                    recycle = view.AddComponent<AutoRecycleBehindGameObject>();
                    recycle.x = false;
                    recycle.y = false;
                    recycle.z = true;
                }
                recycle.behindDistance = Vector3.forward * recycleDistance;

                if (GameController.Instance.player != null)
                {
                    recycle.theObject = GameController.Instance.player.transform;
                }
            }
            view.SetActive(true);
            view.transform.position = transform.position;
            view.transform.rotation = transform.rotation;
            // DontRequireReceiver lets views without an OnReset handler be reused.
            view.BroadcastMessage("OnReset", SendMessageOptions.DontRequireReceiver);

            lastViewPosition = transform.position;
        }
    }

    /// <summary>
    /// Views created before the player existed get the player as their recycle reference here.
    /// </summary>
    void OnPlayerReady(GameController sender, PlayerBase player)
    {
        foreach (var roadItemArray in viewsPool.Items)
        {
            foreach (var roadItem in roadItemArray)
            {
                var recycle = roadItem.GetComponent<AutoRecycleBehindGameObject>();
                if (recycle != null)
                {
                    recycle.theObject = player.transform;
                }
            }
        }
    }

    void LateUpdate()
    {
        GenerateView();
    }
}
