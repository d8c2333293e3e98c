/*
 * Window that shows the VIP reward amounts and pays them out when claimed. Coin and diamond
 * amounts come from CNBSubscribeVIPManager once in Start, so the shown and paid values are the
 * same. On claim, particles fly from the reward icon to both HUD icons, and half a second after
 * the coin effect ends both currencies are added and the window closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using CNBData;
using CNBGame;
using CNBRoot;
using CNBUtil;
using CNBWindow;

namespace CNBView
{
    public class CNBVIPRewardView : CNBWindowBase
    {
        private Dictionary<string, GameObject> _allObjects;
        private Button getRewardBtn;
        private Text rewardCount;
        private Text rewardDiamondCount;
        private Transform rewardIcon;

        private void Awake()
        {
            _allObjects = GameUIUtils.CollectAllGameObjects(gameObject);
            getRewardBtn = _allObjects["GetRewardBtn"].GetComponent<Button>();
            rewardCount = _allObjects["RewardCount"].GetComponent<Text>();
            rewardDiamondCount = _allObjects["RewardDiamondCount"].GetComponent<Text>();
            rewardIcon = _allObjects["RewardIcon"].transform;
            OnAwake();
        }

        void Start()
        {
            OnStart();
            var rewardCoinCount = Singleton<CNBSubscribeVIPManager>.Instance.GetVipRewardCoinCount();
            var rewardDiamondNum = Singleton<CNBSubscribeVIPManager>.Instance.GetVipRewardDiamondCount();
             

            getRewardBtn.onClick.AddListener(delegate
            {
                // Disabled at once so a second tap cannot start another payout.
                getRewardBtn.interactable = false;
                CNBCoinAnimationUtil.BlastParticleEffect(rewardIcon, MonoSingleton<CNBUserPackage>.Instance.GetIcon(CNBUserPackage.PackageType.Coin).transform,
                    () =>
                    {
                        StartCoroutine(CNBCoroutineUtil.DelayAction(0.5f, () =>
                        {
                            // Both currencies are credited here because the diamond effect's
                            // callback below is empty.
                            Singleton<CNBDataMananger>.Instance.Coin += rewardCoinCount;
                            Singleton<CNBDataMananger>.Instance.Diamond += rewardDiamondNum;

                            Close();
                        }));
                    }, AnimationType.coin);
                CNBCoinAnimationUtil.BlastParticleEffect(rewardIcon, MonoSingleton<CNBUserPackage>.Instance.GetIcon(CNBUserPackage.PackageType.Diamond).transform,
                    () =>
                    {

                    }, AnimationType.diamond);
            });

            rewardCount.text = "+ " + Singleton<CNBDataMananger>.Instance.NumberFormat(rewardCoinCount, false);
            rewardDiamondCount.text = "+ " + Singleton<CNBDataMananger>.Instance.NumberFormat(rewardDiamondNum, false); 
        }
    }
} 
