/*
 * Entry button for the VIP offer; it opens the subscribe window in its full-plan layout and
 * removes itself once the user subscribes. It registers for subscription changes in Awake and
 * unregisters in OnDestroy.
 */
using System.Collections.Generic;
using CNBWindow;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CNBView
{
    public class CNBVIPWidget : MonoBehaviour
    {
        private Dictionary<string, GameObject> _allObjects;
        private Button enterBtn;

        private void Awake()
        {
            _allObjects = GameUIUtils.CollectAllGameObjects(gameObject);
            enterBtn = _allObjects["EnterBtn"].GetComponent<Button>();
            Singleton<CNBSubscribeVIPManager>.Instance.OnSubscriptionStatuChange += OnSubscriptionStatuChange;
        } 

        void Start()
        {

            enterBtn.onClick.AddListener(() =>
                    {
                        var view = Singleton<CNBTopWindow>.Instance.ShowView("VIP/CNBSubscribeVIPView");

                        view.GetComponent<CNBSubscribeVIPView>().ClickWidgetUI();
                        // After a successful purchase, the next window waiting in the main view
                        // queue is opened.
                        view.GetComponent<CNBSubscribeVIPView>().AfterGetVIP = () =>
                        {
                            MonoSingleton<CNBMainViewWindowQueue>.Instance.OpenViewInQueue();
                        };
                    });
        }

        private void OnDestroy()
        {
            Singleton<CNBSubscribeVIPManager>.Instance.OnSubscriptionStatuChange -= OnSubscriptionStatuChange;
        }

        private void OnSubscriptionStatuChange(bool isSubscribing)
        {
            if (isSubscribing)
            {
                // Only a change to subscribed removes the widget; a change back leaves it alone.
                Destroy(gameObject);
            }
        }
    }
}
