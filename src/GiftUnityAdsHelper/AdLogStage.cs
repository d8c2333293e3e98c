namespace GiftUnityAdsHelper
{
    /// <summary>
    /// The stages of an ad that the debug log records; DEBUG marks a free-form developer message.
    /// </summary>
    public enum AdLogStage
    {
        WillRequest,
        DidRequest,
        LoadOK,
        LoadFailed,
        PlayOK,
        PlayFailed,
        Impression,
        Click,
        Close,
        DEBUG,
    }

    public delegate void DebugEventLogUpdate();
}
