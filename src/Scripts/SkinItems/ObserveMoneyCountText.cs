/*
 * Keeps a Text showing the player's money. On enable it shows PlayerWarehouse.PlayerMoney and
 * subscribes to asset changes, updating only for "PlayerMoney". Disabling unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObserveMoneyCountText : MonoBehaviour
{
    void RefreshMoneyText(int value)
    {
        GetComponent<Text>().text = value.ToString();
    }

    void OnEnable()
    {
        PlayerAssetsCenter.playerAssetChanged += PlayerAssetsChanged;
        RefreshMoneyText(PlayerWarehouse.PlayerMoney);
    }

    void OnDisable()
    {
        PlayerAssetsCenter.playerAssetChanged -= PlayerAssetsChanged;
    }

    void PlayerAssetsChanged(PlayerAssetsCenter sender, string itemName, int originValue, int newValue)
    {
        if (itemName == "PlayerMoney")
        {
            RefreshMoneyText(newValue);
        }
    }
}
