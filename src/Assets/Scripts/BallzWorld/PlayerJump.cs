/*
 * Moves the ball from stage to stage. Each new Jumper trigger kills the running tweens and starts
 * a jump to the next stage, rising to topY and back over jumpTime. If the forward tween finishes
 * without another Jumper trigger, the ball drops below the road, drifts on half a gap, and the
 * game ends.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerJump : MonoBehaviour
{
    [SerializeField]
    private float jumpTime = 0.6f;
    [SerializeField]
    private float topY = 5;
    private RoadStage currentStage;
    private Tweener twerZ;
    private Tweener twerY;

    void Awake()
    {
    }

    void OnSpawn()
    {
    }

    void JumpToNext()
    {
        // Gap to the next stage, taken before the road extends; it is reused for the overshoot
        // after a miss.
        float distZ = currentStage.nextStage.transform.position.z - currentStage.transform.position.z;
        CurvyMainGameController.Instance.roadPath.GenerateNextPoint();

        float targetZ = currentStage.nextStage.transform.position.z;
        twerZ = transform.DOMoveZ(targetZ, jumpTime, false);
        twerZ.onComplete = () =>
        {
            // With jumpTime 0.6 the fall lasts 0.18 s and goes down to -topY.
            float heightTime = jumpTime * 0.3f;
            this.transform.DOMoveY(-topY, heightTime, false);
            twerZ = this.transform.DOMoveZ(targetZ + distZ * 0.5f, heightTime, false);
            twerZ.onComplete = () =>{
                AudioManager.PlayEffect(this.GetComponent<AudioSource>());
                CurvyMainGameController.Instance.GameOver();
            }
            ;
        };

        // Up to topY in half of jumpTime, then back to 0 in the other half; with 0.6 s each leg
        // takes 0.3 s.
        twerY = transform.DOMoveY(topY, jumpTime * 0.5f, false);
        twerY.onComplete = () => { twerY = this.transform.DOMoveY(0, jumpTime * 0.5f, false); };
    }

    void OnGameStart()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Jumper"))
        {
            var stage = other.GetComponentInParent<RoadStage>();
            stage.SendMessage("OnPlayerTapped");

            // Re-entering the current stage's trigger only repeats OnPlayerTapped and does not
            // restart the jump.
            if (currentStage == null || stage != currentStage)
            {
                //Kill last DoTween
                //since the last DoTween may not complete yet.
                if (twerZ != null)
                {
                    twerZ.Kill();
                }
                if (twerY != null)
                {
                    twerY.Kill();
                }

                currentStage = stage;
                JumpToNext();
            }
        }
    }
    void OnGameOver()
    {
        this.enabled = false;
    }
}
