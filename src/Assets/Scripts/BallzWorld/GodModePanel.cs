/*
 * Debug actions for a god-mode panel: closing it, unlocking every ball and stage skin item found
 * under the skin panel's contents, adding 100 money, and sharing a screenshot with the default
 * share text. HomePanel destroys this panel in Awake.
 */
using UnityEngine;

public class GodModePanel : MonoBehaviour
{
    public void OnClose()
    {
        this.gameObject.SetActive(false);
    }

    public void UnlockAllSkins()
    {
        var mainGame = MainGameController.Instance;
        var ballSkins = mainGame.skinPanel.ballsContent.GetComponentsInChildren<GameSkinItemBase>();
        foreach (var skin in ballSkins){
            skin.SkinLockState = GameSkinItemBase.LockState.Unlocked;
        }

        var stageSkins = mainGame.skinPanel.stagesContent.GetComponentsInChildren<GameSkinItemBase>();
        foreach (var skin in stageSkins){
            skin.SkinLockState = GameSkinItemBase.LockState.Unlocked;
        }
    }

    public void AddMoney100()
    {
        PlayerWarehouse.PlayerMoney += 100;
    }

    public void TestShareScreenshot()
    {
        RateShareHelper.ShareScreenshot(GameAppConfig.shareText);
    }
}
