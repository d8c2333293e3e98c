/*
 * Windows that CNBMainViewWindowQueue can open, each handled by its own case.
 */
namespace CNBWindow
{
    public enum WindowType
    {
        VipSubscribeView,
        DailyReward,
    }
}
