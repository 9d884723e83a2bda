/*
 * On a Score door, scales it away, plays effectClip, adds its bonus to the HUD score, and shows
 * the score addition animation.
 */
using UnityEngine;

public class BonusHandlerScore : BonusHandler
{
    [SerializeField]
    AudioClip effectClip;

    protected override void OnTrigBonus(BonusDoor bonusDoor)
    {
        if (bonusDoor.bonusType == BonusDoor.BonusType.Score)
        {
            bonusDoor.ScaleDisappear();
            AudioManager.PlayEffect(effectClip);
            MainGameController.Instance.gameHUD.AddScore(bonusDoor.bonus);
            MainGameController.Instance.scoreAdditionAnim.ShowScoreAddtion(bonusDoor.bonus, true);
        }
    }
}
