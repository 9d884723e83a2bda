/// <summary>
/// Counts game launches in PlayerPrefs under "LaunchTimes", starting from zero.
/// </summary>
public class GameInfo
{
    /// <summary>
    /// 游戏启动的次数
    /// </summary>
    public static int LaunchTimes
    {
        get { return PlayerSettingRW.GetPlayerIntValue("LaunchTimes", 0); }
        set { PlayerSettingRW.SetPlayerValue("LaunchTimes", value); }
    }
}
