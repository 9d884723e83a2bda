/*
 * Lists skins that are still locked but cost no more than the player's current money.
 */
using System;

public class SkinValueTaskFinishedChecker
{
    /// <summary>
    /// 仍未解锁、但金币已足够购买的皮肤
    /// </summary>
    public static GameSkinItemBase[] GetValueTaskFinishedSkins(GameSkinItemBase[] skins)
    {
        return Array.FindAll(skins, skin => skin.SkinLockState == GameSkinItemBase.LockState.Locked && skin.Price <= PlayerWarehouse.PlayerMoney);
    }
}
