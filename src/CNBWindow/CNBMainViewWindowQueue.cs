/*
 * Each OpenViewInQueue call dequeues and opens one window; VIP windows get close hooks that make
 * the next call. Example: with VipSubscribeView then DailyReward queued, the subscribe view opens
 * first. Backing out of it or getting VIP then opens the daily reward.
 */
using System.Collections.Generic;
using CNBData;
using CNBRoot;
using CNBView;
using UnityEngine;

namespace CNBWindow
{
    /// <summary>
    /// Windows that the home screen opens one after another: each opens when the one before it
    /// closes.
    /// </summary>
    public class CNBMainViewWindowQueue : MonoSingleton<CNBMainViewWindowQueue>
    {
        public const string CNBDailyRewardView = "CNBDailyRewardView";

        private readonly Queue<WindowType> windows = new Queue<WindowType>();

        public void EnQueue(WindowType type)
        {
            windows.Enqueue(type);
        }

        public void OpenViewInQueue()
        {
            if (windows.Count == 0)
            {
                return;
            }
            switch (windows.Dequeue())
            {
                case WindowType.VipSubscribeView:
                    // A current subscriber gets the VIP reward view instead of the offer, and the
                    // next window opens after its close animation.
                    if (Singleton<CNBSubscribeVIPManager>.Instance.IsSubscribing)
                    {
                        Singleton<CNBTopWindow>.Instance.ShowView("VIP/CNBVIPRewardView").GetComponent<CNBWindowBase>().AfterCloseAnim = OpenViewInQueue;
                    }
                    else
                    {
                        CNBSubscribeVIPView view = Singleton<CNBTopWindow>.Instance.ShowView("VIP/CNBSubscribeVIPView").GetComponent<CNBSubscribeVIPView>();
                        view.OnClickBack = OpenViewInQueue;
                        view.AfterGetVIP = OpenViewInQueue;
                    }
                    break;
                case WindowType.DailyReward:
                    // No close hook is set here, so any window queued after the daily reward waits
                    // for another OpenViewInQueue call.
                    WindowManager.ShowView(CNBDailyRewardView);
                    MonoSingleton<CNBDailyFunctionDataManager>.Instance.HasShowDailyRewardInWindowQueue = true;
                    break;
            }
        }
    }
}
