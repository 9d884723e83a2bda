/*
 * One tile of the road, linked forward through nextStage. On OnPlayerTapped it checks whether its
 * centre was hit. A centre hit grows the static triggerCenters streak shared by every stage,
 * scores the streak, shifts the road colour every fourth hit and spawns coins ahead. A miss stores
 * the best streak as combo, resets it, scores 1 and hides the centres ahead. The stage also owns
 * its colour, holo flash and the float motion of its Stage child.
 */
using UnityEngine;
using DG.Tweening;

public class RoadStage : MonoBehaviour
{
    public RoadStage nextStage;

    [SerializeField]
    Transform stage;

    [SerializeField]
    RoadStageCenter stageCenter;

    [SerializeField]
    GameObject holo;

    AudioSource tapCenterEffect;

    [SerializeField]
    AudioClip changeColorEffect;
    [SerializeField]
    AudioClip normalTapEffect;

    /// <summary>
    /// Divisor for colour changes: with 4 they happen at streaks 4, 8, 12 and so on.
    /// </summary>
    int changeColorCenterHitted = 4;

    public Color MainColor
    {
        get;
        private set;
    }

    static string[] mainColors = new string[]{
        "#F95A5A",
        "#DC6FEC",
        "#6060F8",
        "#44E2E8",
        "#42E78F",
        "#8ae168",
        "#E1C66A",
    };

    public static int triggerCenters = 0;

    public static Color GetRandomStageColor()
    {
        Color a = Color.white;
        // Both branches return a, so the result is whatever TryParseHtmlString wrote.
        if (ColorUtility.TryParseHtmlString(mainColors[UnityEngine.Random.Range(0, mainColors.Length)], out a))
        {
            return a;
        }

        return a;
    }

    public Transform Stage
    {
        get
        {
            return stage;
        }
    }

	// Use this for initialization
	void Awake () {
        tapCenterEffect = GetComponent<AudioSource>();
	    OnReset();
	}

    void OnReset()
    {
        holo.gameObject.SetActive(false);
    }

    void OnPlayerTapped()
    {
        var center = GetComponentInChildren<RoadStageCenter>();
        StopFloat();
        var gameController = CurvyMainGameController.Instance;
        if (center.IsTriggerCenter)
        {
            // Pitch is set before the increment: the first centre hit plays at 1.0, the fifth at
            // 1.4.
            tapCenterEffect.pitch = triggerCenters * 0.1f + 1;
            if (AudioManager.IsSoundOn)
            {
                tapCenterEffect.Play();
            }
            triggerCenters++;
            // A new streak shows again the centres that the last miss hid on every stage ahead.
            if (triggerCenters == 1)
            {
                SetFrontCenterHidden(false);
            }

            if (triggerCenters % changeColorCenterHitted == 0)
            {
                Color changeColor;
                // Redraws until the colour differs from the current one; the palette has seven
                // distinct entries, so this ends.
                do
                {
                    changeColor = GetRandomStageColor();
                }
                while (changeColor == MainColor);
                
                AudioManager.PlayEffect(changeColorEffect, 1);
                StartSetMainColor(changeColor, true);
            }

            PlayHolo();
            
            gameController.gameHUD.AddScore(triggerCenters);
            gameController.scoreAdditionAnim.ShowScoreAddtion(triggerCenters, false);

            // Coins go four stages ahead at streak 4 and on every hit from 8 on; four linked
            // stages must follow this one.
            if (triggerCenters == 4 || triggerCenters >= 8)
            {
                gameController.roadPath.CreateNewCoinAt(nextStage.nextStage.nextStage.nextStage);
            }
        }
        else
        {
            // The best streak reaches the combo display before the counter returns to 0.
            if (gameController.gameHUD.Combo < triggerCenters)
            {
                gameController.gameHUD.UpdateCombo(triggerCenters);
            }
            triggerCenters = 0;
            gameController.gameHUD.AddScore(1);
            gameController.scoreAdditionAnim.ShowScoreAddtion(1, false);
            AudioManager.PlayEffect(normalTapEffect, 1);
            stageCenter.HideCenter(false);

            SetFrontCenterHidden(true);
        }
    }

    public void StartFloat(float duration)
    {
        var reverseFloater = stage.GetComponent<ReverseFloater>();
        reverseFloater.duration = duration;
        reverseFloater.enabled = true;
    }

    public void StopFloat()
    {
        var reverseFloater = stage.GetComponent<ReverseFloater>();
        reverseFloater.duration = 0;
        reverseFloater.enabled = false;
    }

    /// <summary>
    /// Walks every stage after this one to the chain's end; hiding skips the scale animation.
    /// </summary>
    void SetFrontCenterHidden(bool hidden)
    {
        var n = this;
        while(n.nextStage != null)
        {
            if (hidden)
            {
                n.nextStage.stageCenter.HideCenter(false);
            }
            else
            {
                n.nextStage.stageCenter.ShowCenter();
            }
            n = n.nextStage;
        }
    }
    
    void PlayHolo()
    {
        holo.transform.localScale = Vector3.zero;
        holo.gameObject.SetActive(true);
        holo.transform.DOScale(Vector3.one * 0.5f, 0.5f);
        var holoRenderer = holo.GetComponent<Renderer>();
        Color startEndColor = MainColor;
        startEndColor.a = 0;
        holoRenderer.material.color = startEndColor;
        // The holo scales to 0.5 while fading in to MainColor over 0.2, then out over 0.3, and
        // then deactivates.
        holoRenderer.material.DOColor(MainColor, 0.2f).onComplete = () =>
        {
            holoRenderer.material.DOColor(startEndColor, 0.3f).onComplete = () =>
            {
                holo.gameObject.SetActive(false);
            };
        };
    }

    /// <summary>
    /// MainColor changes at once while the emission tweens over 0.6. With setNext, each following
    /// stage repeats this after a 0.1 DelayInvoke, so the change ripples down the chain.
    /// </summary>
    public void StartSetMainColor(Color color, bool setNext = false)
    {
        MainColor = color;
        stage.GetComponent<Renderer>().material.DOColor(MainColor, "_EmissionColor", 0.6f);
        if (setNext && nextStage != null)
        {
            this.DelayInvoke(0.1f, () =>
            {
                nextStage.StartSetMainColor(MainColor, true);
            });
        }
    }
}
