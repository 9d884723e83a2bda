/*
 * Shows an unlock dialog for a skin. The tips text is formatted with {0} as the price and {1} as
 * the current money.
 */
using UnityEngine;

public class UnlockAlert : MonoBehaviour
{
    public void ShowAlert(GameSkinItemBase skin)
    {
        var money = PlayerWarehouse.PlayerMoney;
        var tips = money >= skin.Price ? "UnlockTips" : "UnlockMoneyShort";
        GetComponent<AlertPanel>().ShowAlert(skin.gameObject, "UnlockTitle".GetLocalizedString(),
            string.Format(tips.GetLocalizedString(), skin.Price, money), "UnlockConfirm".GetLocalizedString(), () =>
            {
                // Money is checked again on confirm because it can change while the alert is open.
                // It is deducted before the skin is unlocked.
                if (PlayerWarehouse.PlayerMoney >= skin.Price)
                {
                    PlayerWarehouse.PlayerMoney -= skin.Price;
                    skin.SkinLockState = GameSkinItemBase.LockState.Unlocked;
                }
            });
    }
}
