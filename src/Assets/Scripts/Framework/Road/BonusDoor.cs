/*
 * A road door that holds a bonus type and amount, which BonusGenerator sets. A Player entering it
 * during a game, or a TrigDoor call, disables its collider and broadcasts OnPlayerTrigDoor through
 * the parent so the BonusHandler components act. OnReset restores the collider, scale, color and
 * question mark.
 */
using UnityEngine;
using DG.Tweening;

public class BonusDoor : MonoBehaviour
{
    public enum BonusType
    {
        GameOver = 0,
        Money = 1,
        Score = 2,
    }
    public BonusType bonusType;
    public int bonus;
    public string bonusInfo;

    [SerializeField]
    GameObject questionMark;

    // default color name
    public string colorName = "_TintColor";
    // 消失动画时长
    public float disappearTime = 0.2f;
    Renderer doorRenderer;
    Color originColor;
    Vector3 originScale;

    void Awake()
    {
        doorRenderer = this.GetComponent<Renderer>();
        originScale = this.transform.localScale;
        // Read once here, so colorName must name a color property of the material; material gives
        // this renderer its own copy, so fades do not affect other doors.
        originColor = doorRenderer.material.GetColor(colorName);
    }

    protected virtual void OnReset()
    {
        this.GetComponent<Collider>().enabled = true;
        transform.localScale = originScale;
        doorRenderer.material.SetColor(colorName, originColor);
        ShowQuestionMark(true);
    }

    public void ShowQuestionMark(bool value)
    {
        questionMark.SetActive(value);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!GameController.Instance.IsGaming)
            return;

        if (other.CompareTag("Player"))
        {
            TrigDoor(false);
            return;
        }
    }

    public void TrigDoor(bool trigCenter)
    {
        Collider col = this.GetComponent<Collider>();
        // The collider acts as a fire-once latch until OnReset enables it again.
        if (!col.enabled)
            return;

        col.enabled = false;
        ShowQuestionMark(false);
        //触发后面的handler
        transform.parent.BroadcastMessage("OnPlayerTrigDoor", SendMessageOptions.DontRequireReceiver);
    }

    public void ScaleDisappear()
    {
        Color col = originColor;
        col.a = 0;
        // Doubles the scale and fades alpha to 0 over disappearTime.
        transform.DOScale(originScale * 2, disappearTime);
        DoColor(col);
    }

    public void DoColor(Color color)
    {
        doorRenderer.material.DOColor(color, colorName, disappearTime);
    }
}
