/*
 * Scores a door the player passes through, then fades it out. The static scoreAddition streak is
 * shared by every door. A centre pass (from DoorCenter) raises it by one, and a pass anywhere else
 * sets it back to 1. The HUD receives that streak as points. The door then disables its collider,
 * doubles its scale, fades to transparent and broadcasts OnPlayerTrigDoor through its parent's
 * hierarchy, which switches off the centre piece.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour
{
    public string colorName = "_TintColor";
    public float disappearTime = 0.2f;

    public static int scoreAddition = 0;

    Renderer doorRenderer;
    Color originColor;
    Vector3 originScale;

    AudioSource bubbleAudio;

    void Awake()
    {
        doorRenderer = GetComponent<Renderer>();
        originScale = transform.localScale;
        bubbleAudio = GetComponent<AudioSource>();
        originColor = doorRenderer.material.GetColor(colorName);
    }

    void OnReset()
    {
        this.GetComponent<Collider>().enabled = true;
        transform.localScale = originScale;
        doorRenderer.material.SetColor(colorName, originColor);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!GameController.Instance.IsGaming)
        {
            return;
        }

        if (other.CompareTag("Player"))
        {
            TrigDoor(false);
        }
    }

    public void TrigDoor(bool trigCenter)
    {
        var collider = GetComponent<Collider>();
        if (!collider.enabled)
        {
            return;
        }
        // Example from 0: centre, centre, edge gives 1, 2, 1; the disabled-collider check above
        // stops the same door scoring twice.
        scoreAddition = trigCenter ? scoreAddition + 1 : 1;
        MainGameController.Instance.gameHUD.AddScore(scoreAddition);
        MainGameController.Instance.scoreAdditionAnim.ShowScoreAddtion(scoreAddition, trigCenter);

        Color blackAlphaColor = originColor;
        blackAlphaColor.a = 0;
        collider.enabled = false;
        transform.DOScale(originScale * 2, disappearTime);
        if (bubbleAudio != null && AudioManager.IsSoundOn)
        {
            // Pitch climbs 0.2 per streak step, so a streak of 3 plays at 1.6.
            bubbleAudio.pitch = 1 + 0.2f * scoreAddition;
            bubbleAudio.Play();
        }
        doorRenderer.material.DOColor(blackAlphaColor, colorName, disappearTime);
        transform.parent.BroadcastMessage("OnPlayerTrigDoor", SendMessageOptions.DontRequireReceiver);
    }
}
