/*
 * Subscription window offering weekly, monthly and yearly VIP plans. Awake finds its child objects
 * by name and Start fills in texts from CNBSubscribeVIPManager, wires the buttons and starts a
 * looping cannon animation. A plan button passes its product id to CNBPurchaseManager, and a
 * successful purchase marks the user as VIP, equips the VIP cannon, queues the VIP window again
 * and closes this one. Opened from CNBVIPWidget, the caller first calls ClickWidgetUI to show the
 * layout with all plans, and sets OnClickBack or AfterGetVIP to run after the close animation.
 */
using System.Linq;
using CNBData;
using CNBGame;
using CNBRoot;
using CNBUtil;
using GiftClient;
using GiftCore.Iap;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using CNBWindow;
using System;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace CNBView
{
    public class CNBSubscribeVIPView : CNBWindowBase
    {
        private Dictionary<string, GameObject> _allObjects;
        private Button backBtn;
        private Button tryFreeBtn;
        private Button yearVipBtn;
        private Button monthVipBtn;

        private Text description3Text;
        private Text description4Text;
        private Text description5Text;

        private GameObject goodText;
        private GameObject moneyText;

        private LinkImageText textLink;

        private Transform subscribeBtnContainer;

        private Transform vipCannonTran;
        private RectTransform titleTran;
        private RectTransform vipDescriptionsTran;
        private RectTransform iconTran;
        private RectTransform freeBtnTran;

        private GameObject otherSubscribeBtns;

        public Action OnClickBack;
        public Action AfterGetVIP;

        private void Awake()
        {
            // Every name looked up below must exist among the children, or the dictionary indexer
            // throws and the window is left without its references.
            _allObjects = GameUIUtils.CollectAllGameObjects(gameObject);
            backBtn = _allObjects["BackBtn"].GetComponent<Button>();
            tryFreeBtn = _allObjects["SubscribeBtn"].GetComponent<Button>();
            yearVipBtn = _allObjects["YearSubscribeBtn"].GetComponent<Button>();
            monthVipBtn = _allObjects["MonthSubscribeBtn"].GetComponent<Button>();

            description3Text = _allObjects["Des3Text"].GetComponent<Text>();
            description4Text = _allObjects["Des4Text"].GetComponent<Text>();
            description5Text = _allObjects["Des5Text"].GetComponent<Text>();

            goodText = _allObjects["goodText"];
            moneyText = _allObjects["moneyText"];
	    
	    textLink = _allObjects["TermsDescription"].GetComponent<LinkImageText>();

            subscribeBtnContainer = _allObjects["SubscribeBtnContainer"].transform;

            vipCannonTran = _allObjects["VipCannon"].transform;
            titleTran = _allObjects["Title"].GetComponent<RectTransform>();
            vipDescriptionsTran = _allObjects["VipDescriptions"].GetComponent<RectTransform>();
            iconTran = _allObjects["DisplayImg"].GetComponent<RectTransform>();
            freeBtnTran = tryFreeBtn.GetComponent<RectTransform>();

            otherSubscribeBtns = _allObjects["OtherSubscribeBtns"];

            OnAwake();
        }

        void Start()
        {
            Singleton<EventLogger>.Instance.LogEvent("vip_shop", "action", "show");

            OnStart();

            RefreshText();

            AddBtnListener();

            // Moves the cannon 330 units right over 1.5 s and back over 1.5 s, looping forever;
            // SetUpdate(true) keeps it running while the game time scale is paused.
            DOTween.Sequence().Append(vipCannonTran.DOLocalMoveX(330, 1.5f).SetEase(Ease.InOutCubic)).Append(vipCannonTran.DOLocalMoveX(0, 1.5f).SetEase(Ease.InOutCubic)).SetLoops(-1).SetAutoKill(true).SetUpdate(true);

            var animatorObj = Instantiate(AssetUtils.GetView("Animation/BtnFlashAnimation"), subscribeBtnContainer);

            
            // The terms text is assigned 0.2 s after Start; its two href names are the ones
            // OnHrefClick recognises.
            StartCoroutine(CNBCoroutineUtil.DelayAction(0.2f, () =>
            {
                textLink.text = @"This is an Auto-renewable subscription. Subscription is renewed unless turned off 24h before the period ends account will be charged for renewal as well. You may turn it off in your Account Setting. Any unused portion of a free trial period, if offered, will be forfeited when the user purchases a subscription. <a href=PrivacyPolicy>Privacy Policy</a> and <a href=TermsofUse>Terms of Use.</a>";
            }));

            
        }

        private void OnDestroy()
        {
            // Pairs with the AddListener call in AddBtnListener.
            textLink.onHrefClick.RemoveListener(OnHrefClick);
        }

        private void AddBtnListener()
        {
            textLink.onHrefClick.AddListener(OnHrefClick);
            backBtn.onClick.AddListener(() =>
            {
                Singleton<EventLogger>.Instance.LogEvent("vip_shop", "action", "close");
                // The callback is stored before Close, so OnClickBack runs after the close
                // animation finishes.
                AfterCloseAnim = () =>
                {
                    if (OnClickBack != null)
                    {
                        OnClickBack();
                    }
                };
                Close();
            });

            tryFreeBtn.onClick.AddListener(() =>
            {
                // The free-trial button buys the weekly plan; the other two buttons below buy the
                // monthly and yearly plans.
                DoSubscribe("cnb_subscribe_for_week");
            });

            monthVipBtn.onClick.AddListener(() =>
            {
                DoSubscribe("cnb_subscribe_for_month");
            });

            yearVipBtn.onClick.AddListener(() =>
            {
                DoSubscribe("cnb_subscribe_for_year");
            });
        }

        private void DoSubscribe(string sku)
        {
            var subscribeDic = Singleton<CNBPurchaseManager>.Instance.SubscribeDic;

            // A product id missing from SubscribeDic makes the click do nothing, with no logging.
            if (subscribeDic.ContainsKey(sku))
            {
                var subscribeItem = subscribeDic[sku];

                Singleton<EventLogger>.Instance.LogEvent("vip_shop", "action", subscribeItem.product_id);

                Singleton<CNBPurchaseManager>.Instance.Subscribe(
                    subscribeItem,
                    delegate (PurchaseManager.eIapResult result, Product product, string error)
                    {
                        // Any result other than ok is ignored, so a failed or cancelled purchase
                        // leaves the window open.
                        if (result == PurchaseManager.eIapResult.ok)
                        {
                            Client.UpdateCurrentUserVIPState(1,null,null);
                            SubscriptionFunction();
                        }
                    },
                    null);
            }
        }

        void SubscriptionFunction()
        {
            // The setter unlocks the VIP cannon skin and fires the status event, which removes the
            // VIP widget.
            Singleton<CNBSubscribeVIPManager>.Instance.IsSubscribing = true;
            // The cannon is equipped and announced only when the home view exists.
            if (WindowManager.GetView(CNBViewTypeConst.CNBHomeView))
            {
                Singleton<CNBDataMananger>.Instance.CurrentCannonSkinID = Singleton<CNBSubscribeVIPManager>.Instance.VipCannonID;
                NotificationCenter.DefaultCenter.PostNotification(this, CNBGameNotificationConst.OnCannonSkinChange);
            }
            // Queued after IsSubscribing is set, so the manager now reports the user as a
            // subscriber.
            MonoSingleton<CNBMainViewWindowQueue>.Instance.EnQueue(WindowType.VipSubscribeView);
            AfterCloseAnim = () =>
            {
                if (AfterGetVIP != null)
                {
                    AfterGetVIP();
                }
            };
            Close();
        }
        #region 订阅文本


        private void RefreshText()
        {
            // The free-trial caption shows only on the first opening; clearing the flag here also
            // changes the window order chosen in
            // CNBSubscribeVIPManager.SubscribeAndDailyRewardOpenOrder.
            if (Singleton<CNBSubscribeVIPManager>.Instance.IsFirstDisplayUI)
            {
                moneyText.GetComponent<Text>().text = "START FOR FREE";
                Singleton<CNBSubscribeVIPManager>.Instance.IsFirstDisplayUI = false;
            }
            description3Text.text = "From " + Singleton<CNBSubscribeVIPManager>.Instance.vipRewardCoinCount + " free";
            description5Text.text = "From " + Singleton<CNBSubscribeVIPManager>.Instance.vipRewardDiamondCount + " free";
            description4Text.text = Singleton<CNBSubscribeVIPManager>.Instance.vipDailyRevivalDefaultTimes + " Revives every day";

            // The switch picks between the two captions; when the price caption shows, the back
            // button stays hidden for 3 seconds.
            bool showGoodText = Singleton<CNBGlobalFunctionSwitchManager>.Instance.SubscribeVipTextDesSwicher;
            goodText.SetActive(showGoodText);
            moneyText.SetActive(!showGoodText);

            if (!showGoodText)
            {
                backBtn.gameObject.SetActive(false);
                StartCoroutine(CNBCoroutineUtil.DelayAction(3f, () =>
                {
                    backBtn.gameObject.SetActive(true);
                }));
            }
        }


        #endregion

        #region WidgetUI改变
        public void SetRevivesTextColor()
        {
            description4Text.color = Color.red;
        }
        public void ClickWidgetUI()
        {
            // Moves the title, descriptions, icon and free button to fixed screen points and shows
            // the monthly and yearly buttons, giving the full plan layout.
            SetTargetAnchor(ref titleTran, new Vector2(0.5f, 0.821f));
            SetTargetAnchor(ref vipDescriptionsTran, new Vector2(0.5f, 0.82f));
            SetTargetAnchor(ref iconTran, new Vector2(0.5f, 0.452f));
            freeBtnTran.sizeDelta = new Vector2(660, 118);
            SetTargetAnchor(ref freeBtnTran, new Vector2(0.5f, 0.366f));
            otherSubscribeBtns.SetActive(true);
        }

        private void SetTargetAnchor(ref RectTransform transform, Vector2 vector)
        {
            // Equal min and max anchors collapse the rect to a point, and a zero anchored position
            // centres it there.
            transform.anchorMin = vector;
            transform.anchorMax = vector;
            transform.anchoredPosition = Vector2.zero;
        }
        #endregion

        protected override void DestroyAction()
        {
            // CNBTopWindow.CloseView ignores the name and closes whatever view is on its layer.
            Singleton<CNBTopWindow>.Instance.CloseView("VIP/CNBSubscribeVIPView");
        }

        private void OnHrefClick(string hrefName)
        {
            // The names must match the href values in the terms text set in Start; other names
            // open nothing.
            if (hrefName == "PrivacyPolicy")
            {
                Application.OpenURL(@"http://policy.example/private-policy/");
            }
            else if (hrefName == "TermsofUse")
            {
                Application.OpenURL("http://terms.example/terms-of-service-2/");
            }
        }
    }
}
