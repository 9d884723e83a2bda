/*
 * On a GameOver door, ends the game, plays effectClip, and tints the door to blockColor over its
 * disappear time.
 */
using UnityEngine;

public class BonusHandlerGameOver : BonusHandler
{
    [SerializeField]
    AudioClip effectClip;

    [SerializeField]
    private Color blockColor;

    protected override void OnTrigBonus(BonusDoor bonusDoor)
    {
        if (bonusDoor.bonusType == BonusDoor.BonusType.GameOver)
        {
            CurvyMainGameController.Instance.GameOver();
            AudioManager.PlayEffect(effectClip);
            bonusDoor.DoColor(blockColor);
        }
    }
}
