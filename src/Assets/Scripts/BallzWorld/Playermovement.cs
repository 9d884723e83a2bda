/*
 * Steers the ball sideways. MoveHorizontal turns input into a target x, deltaXToSplineController,
 * and Move eases the ball's x toward it. Both run in whichever of Update, LateUpdate or
 * FixedUpdate updateType names, but input is read only after OnGameStart. Switch mode replaces
 * dragging with taps that flip the target between plus and minus switchModeDeltaX and raise the
 * players' speed.
 */
using UnityEngine;

public class Playermovement : MonoBehaviour
{

    /// <summary>
    /// Target x that Move eases toward; the input code changes only this value.
    /// </summary>
    public float deltaXToSplineController;

    public UpdateType updateType;

    Vector2 touched;
    bool firstTouched;
    bool moved;

    bool ready;

    [SerializeField]
    private bool switchMode;

    [SerializeField]
    AudioClip speedUpEffect;

    /// <summary>
    /// Counts MoveHorizontal calls since the last switch, not seconds.
    /// </summary>
    int switchModeTimer;

    [SerializeField]
    private float keyboardHorizontalScale = 4;

    [SerializeField]
    private float touchMoveHorizontalScale = 1;

    [SerializeField]
    private float touchMoveHorizontalBaseScreenWidth = 640;

    public float switchModeDeltaX = 1.5f;
    [SerializeField]
    private float horizontalMoveSmooth = 6;

    int switchIntervalFrame = 10;

    void Start()
    {
    }

    void OnSpawn()
    {
    }

    void OnGameOver()
    {
        this.enabled = false;
    }

    void OnGameStart()
    {
        ready = true;
    }

    void FixedUpdate()
    {
        if (updateType == UpdateType.FixedUpdate)
        {
           // Move runs even before start, so the ball keeps settling toward the target.
           if (ready) MoveHorizontal();
           Move();
        }
    }

    void LateUpdate()
    {
        if (updateType == UpdateType.LateUpdate)
        {
            if (ready) MoveHorizontal();
            Move();
        }
    }

    void Update()
    {
        if (updateType == UpdateType.Update)
        {
            if (ready) MoveHorizontal();
            Move();        
        }
    }

    void Move()
    {
        Vector3 p = transform.position;
        // Unclamped lerp with t = deltaTime × horizontalMoveSmooth; at 60 fps and a smooth of 6, t
        // is 0.1, closing 10% of the gap each frame.
        p.x = Mathf.LerpUnclamped(p.x, deltaXToSplineController, Time.deltaTime * horizontalMoveSmooth);
        transform.position = p;
    }

    void MoveHorizontal()
    {
        if (switchMode)
        {
            switchModeTimer++;
            // A tap is accepted only after switchIntervalFrame calls; the count keeps rising until
            // one comes.
            if (switchModeTimer >= switchIntervalFrame)
            {
                bool action = Input.anyKeyDown || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);
                if (action)
                {
                    AudioManager.PlayEffect(speedUpEffect);
                    CurvyMainGameController.Instance.UpPlayersSpeed();
                    switchModeTimer = 0;
                    // Flips sides: 1.5 becomes -1.5, and any value at or below 0 becomes +1.5.
                    deltaXToSplineController = deltaXToSplineController > 0 ? -1 * switchModeDeltaX : switchModeDeltaX;
                }
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                Touch finger = Input.GetTouch(0);
                // The first sample of a touch only records its position, so the next Moved sample
                // has a base to measure from.
                if (finger.phase == TouchPhase.Began || !firstTouched)
                {
                    touched = finger.position;
                    firstTouched = true;
                    moved = false;
                    return;
                }
                if (finger.phase == TouchPhase.Moved)
                {
                    moved = true;

                    Vector2 displacement = finger.position - touched;
                    touched = finger.position;

                    // Drag speed in pixels per second, scaled to a 640 px-wide screen and applied
                    // over this frame. On a 1280 px screen, a 20 px move with matching touch and
                    // frame deltas adds 0.5 × 20 = 10 to the target.
                    deltaXToSplineController += touchMoveHorizontalBaseScreenWidth / Screen.width
                        * touchMoveHorizontalScale * displacement.x / finger.deltaTime * Time.deltaTime;
                }
                if (finger.phase == TouchPhase.Ended)
                {
                    if (!moved)
                    {
                        //玩家点击的逻辑
                        moved = false;
                        return;
                    }
                }
            }
            else if (Input.GetKey(KeyCode.A))
            {
                // Keys move the target at keyboardHorizontalScale units per second; A is checked
                // first, so holding both moves left.
                deltaXToSplineController -= keyboardHorizontalScale * Time.deltaTime;
            }
            else if (Input.GetKey(KeyCode.D))
            {
                deltaXToSplineController += keyboardHorizontalScale * Time.deltaTime;
            }
        }
    }
}
