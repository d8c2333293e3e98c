// Stand-in for the game's server client (GiftClient): the remote config is read from
// remote_config.json beside this file, the current user is this machine's, and a VIP state
// update is kept on that user.
using System;
using System.IO;

namespace GiftClient
{
    public class GiftMiscConfig
    {
        public class SubscribeVipConfig
        {
            public bool enable;
            public int daily_revival_times;
            public int each_game_revival_times;
            public int vip_reward_coin_count;
            public int vip_reward_diamond_count;
        }

        public SubscribeVipConfig subscribe_vip_config;
        public bool subscribe_vip_text_des_switch;
    }

    public class GiftRemoteConfig
    {
        public GiftMiscConfig misc_config;
    }

    public class GiftConfigCache : Singleton<GiftConfigCache>
    {
        public GiftRemoteConfig RemoteConfig = LitJson.JsonMapper.ToObject<GiftRemoteConfig>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "stubs", "GiftClient", "remote_config.json")));
    }

    public class GiftUser
    {
        /// <summary>
        /// The user's UTC offset in hours.
        /// </summary>
        public double timezone = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalHours;
        public int vip_state;
    }

    public class GiftUserInfoCache : Singleton<GiftUserInfoCache>
    {
        public GiftUser CurrentUser = new GiftUser();
    }

    public static class Client
    {
        public static void UpdateCurrentUserVIPState(int state, Action success, Action<string> failure)
        {
            Singleton<GiftUserInfoCache>.Instance.CurrentUser.vip_state = state;
            if (success != null)
            {
                success();
            }
        }
    }
}
