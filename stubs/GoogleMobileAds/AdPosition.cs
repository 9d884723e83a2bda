// Stand-in for the Google Mobile Ads plug-in: the banner positions.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Only two positions here; the plug-in also has Center and the four corners.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
    }
}
