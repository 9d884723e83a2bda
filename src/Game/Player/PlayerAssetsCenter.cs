/// <summary>
/// 玩家资产（金币、记录）的存取，变化时通知观察者
/// </summary>
public class PlayerAssetsCenter
{
    public delegate void PlayerAssetChangedHandler(PlayerAssetsCenter sender, string itemName, int originValue, int newValue);

    public static event PlayerAssetChangedHandler playerAssetChanged;

    public static int GetPlayerItem(string itemName)
    {
        return PlayerSettingRW.GetPlayerIntValue(itemName, 0);
    }

    /// <summary>
    /// The old value is read first so the event carries both values. It fires even when the value
    /// is unchanged, and an unsaved item counts as 0.
    /// </summary>
    public static void SetPlayerItem(string itemName, int value)
    {
        var originValue = GetPlayerItem(itemName);
        PlayerSettingRW.SetPlayerValue(itemName, value);
        if (playerAssetChanged != null)
        {
            // The sender is always null, because these static methods have no instance to pass.
            playerAssetChanged(null, itemName, originValue, value);
        }
    }
}
