/*
 * Target marker at a stage's centre. Player contact sets IsTriggerCenter, which RoadStage reads on
 * a tap, and starts a shrink-and-fade. OnReset clears the flag for reuse. HideCenter fades to
 * transparent white, optionally shrinking; ShowCenter restores full scale and fades in.
 */
using UnityEngine;
using DG.Tweening;

public class RoadStageCenter : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer centerSprite;

    Vector3 centerOriginSize;

    public bool IsTriggerCenter
    {
        get;
        private set;
    }

    void Awake()
    {
        centerOriginSize = centerSprite.transform.localScale;
    }

    void OnReset()
    {
        IsTriggerCenter = false;
        HideCenter(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            IsTriggerCenter = true;
            // Colour and scale are restored first so the hide animation always starts from full
            // view.
            centerSprite.color = Color.white;
            centerSprite.transform.localScale = centerOriginSize;
            HideCenter(true);
        }
    }

    public void HideCenter(bool scaleAnim)
    {
        Color hideColor = Color.white;
        hideColor.a = 0;
        if (scaleAnim)
        {
            centerSprite.transform.DOScale(Vector3.zero, 0.3f);
        }
        centerSprite.DOColor(hideColor, 0.3f);
    }

    public void ShowCenter()
    {
        centerSprite.transform.localScale = centerOriginSize;
        centerSprite.DOColor(Color.white, 0.3f);
    }
}
