using CNBData;
using CNBUtil;
using CNBWindow;
using UnityEngine;

namespace CNBView
{
    /// <summary>
    /// The home screen: counts each entry, shows the VIP widget in its bottom container when it
    /// may, and opens the queued windows.
    /// </summary>
    public class CNBHomeView : MonoBehaviour
    {
        [SerializeField]
        private Transform bottomContainer;

        private void Start()
        {
            CNBDataMananger.Instance.EnterMainViewTimes++;
            if (Singleton<CNBSubscribeVIPManager>.Instance.CanShowVipWidget())
            {
                Instantiate(AssetUtils.GetView(CNBSubscribeVIPManager.CNBVipWidgetPrefabPath), bottomContainer);
            }
            MonoSingleton<CNBMainViewWindowQueue>.Instance.OpenViewInQueue();
        }
    }
}
