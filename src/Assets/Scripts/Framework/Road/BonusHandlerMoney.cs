/*
 * On a Money door, adds its bonus to PlayerMoney, plays effectClip, runs the money addition
 * animation, and scales the door away.
 */
using UnityEngine;

public class BonusHandlerMoney : BonusHandler
{
    [SerializeField]
    AudioClip effectClip;

    protected override void OnTrigBonus(BonusDoor bonusDoor)
    {
        if (bonusDoor.bonusType == BonusDoor.BonusType.Money)
        {
            PlayerWarehouse.PlayerMoney += bonusDoor.bonus;

            AudioManager.PlayEffect(effectClip);
            MainGameController.Instance.moneyAdditionAnim.ShowMoneyAddtionAnim();
            bonusDoor.ScaleDisappear();
        }
    }
}
