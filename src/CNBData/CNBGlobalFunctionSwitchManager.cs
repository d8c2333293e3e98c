using GiftClient;

namespace CNBData
{
    /// <summary>
    /// Feature switches of the remote config's misc_config; a switch is off when absent.
    /// </summary>
    public class CNBGlobalFunctionSwitchManager : Singleton<CNBGlobalFunctionSwitchManager>
    {
        public bool SubscribeVipTextDesSwicher
        {
            get
            {
                GiftMiscConfig misc = Singleton<GiftConfigCache>.Instance.RemoteConfig.misc_config;
                return misc != null && misc.subscribe_vip_text_des_switch;
            }
        }
    }
}
