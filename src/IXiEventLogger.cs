/// <summary>
/// Tracking hooks for launch, purchases, ads and custom events. 初次启动 is first launch, 应用内支付 is an
/// in-app purchase, 广告展示 is an ad impression, 广告点击 is an ad click.
/// </summary>
public interface IXiEventLogger
{
    /// <summary>
    /// 初次启动
    /// </summary>
    void xiTrackFirstLaunch();

    /// <summary>
    /// 应用内支付
    /// </summary>
    void xiTrackIAPPurchase(string productId, double price, string currency_code);

    /// <summary>
    /// 广告展示
    /// </summary>
    /// <param name="platform">广告平台</param>
    /// <param name="placementKey">广告位</param>
    /// <param name="placementId">具体广告/广告组id</param>
    void xiTrackNativeAdsImpression(string platform, string placementKey, string placementId);

    /// <summary>
    /// 广告点击
    /// </summary>
    /// <param name="platform">广告平台</param>
    /// <param name="placementKey">广告位</param>
    /// <param name="placementId">具体广告/广告组id</param>
    void xiTrackNativeAdsClick(string platform, string placementKey, string placementId);

    /// <summary>
    /// 插屏点击
    /// </summary>
    /// <param name="platform">广告平台</param>
    /// <param name="placementKey">广告位</param>
    /// <param name="placementId">具体广告/广告组id</param>
    void xiTrackInterstitialClick(string platform, string placementKey, string placementId);

    /// <summary>
    /// Interstitial impression, with the same parameters as the interstitial click.
    /// </summary>
    void xiTrackInterstitialImpression(string platform, string placementKey, string placementId);

    /// <summary>
    /// 观看视频接口
    /// </summary>
    /// <param name="platform">广告平台</param>
    /// <param name="placementKey">广告位</param>
    /// <param name="placementId">具体广告/广告组id</param>
    void xiTrackWatchingVideo(string platform, string placementKey, string placementId);

    /// <summary>
    /// Custom event with up to three key and value pairs; unused pairs are left null.
    /// </summary>
    void xiTrackBehavior(string eventName, string key1 = null, string value1 = null, string key2 = null, string value2 = null, string key3 = null, string value3 = null);
}
