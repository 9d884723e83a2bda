/*
 * Plain data object of six public string fields, with no behaviour.
 */
using UnityEngine;

public class DownloadGameLockInfo
{
    public string appId;
    public string bundleId;
    public string urlScheme;
    public string apkBundleId;
    public string gpUrl;
    public string tapUrl;
}
