/*
 * Debug log screen that shows either the video or the interstitial log, or that type's
 * configuration JSON, filtered by status and platform dropdowns. It reads everything from the
 * DebugEventLogManager singleton. It redraws the text whenever the manager raises an update event
 * for either ad type, subscribing in Start and unsubscribing in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GiftUnityAdsHelper
{
    public class DebugEventLogView : MonoBehaviour
    {
        [SerializeField]
        Dropdown _statusDropdown;
        [SerializeField]
        Dropdown _platformDropdown;

        [SerializeField]
        Text _contentText;

        [SerializeField]
        Button _closeButton;

        [SerializeField]
        Button _logButton;

        [SerializeField]
        Button _configButton;

        [SerializeField]
        Button _toggleTypeButton;

        [SerializeField]
        Button _clearLogButton;

        [SerializeField]
        Text adTypeText;

        /// <summary>
        /// ChangeAdType toggles this between "video" and "inters"; the other handlers only check
        /// whether it contains "video".
        /// </summary>
        string adType = "video";

        /// <summary>
        /// Filter values are taken from the dropdown option text, and "all" matches the manager's
        /// no-filter key.
        /// </summary>
        string selectedStatus = "all";

        string selectedPlatform = "all";


        void Start()
        {
            Singleton<DebugEventLogManager>.Instance.VideoLogUpdateEvents += VideoLogsDidUpdate;
            Singleton<DebugEventLogManager>.Instance.InterstitialLogUpdateEvents += InterstitialLogsDidUpdate;
            AddButtonActions();
            ReloadDropdown();
            ReloadContentText();
        }

        void OnDestroy()
        {
            // Unsubscribing keeps the singleton's events from calling into a destroyed view.
            Singleton<DebugEventLogManager>.Instance.VideoLogUpdateEvents -= VideoLogsDidUpdate;
            Singleton<DebugEventLogManager>.Instance.InterstitialLogUpdateEvents -= InterstitialLogsDidUpdate;
        }

        void AddButtonActions()
        {
             _statusDropdown.onValueChanged.AddListener(SelectedStatusDidUpdate);
            _platformDropdown.onValueChanged.AddListener(SelectedPlatformDidUpdate);
            _closeButton.onClick.AddListener(CloseView);
            _logButton.onClick.AddListener(ChangeToLog);
            _configButton.onClick.AddListener(ChangeToConfig);
            _toggleTypeButton.onClick.AddListener(ChangeAdType);
            _clearLogButton.onClick.AddListener(ClearLog);
        }


        void SelectedStatusDidUpdate(int index)
        {
            // The option text comes from GetStatusList, so it is either "all" or an AdLogStage
            // name that the manager compares against.
            selectedStatus = _statusDropdown.options[index].text;
            ReloadContentText();
        }
        void SelectedPlatformDidUpdate(int index)
        {
            selectedPlatform = _platformDropdown.options[index].text;
             ReloadContentText();
        }


        #region Log
        /// <summary>
        /// Any update redraws the current filtered log, whichever ad type raised it. This also
        /// replaces the config text if the config tab was showing.
        /// </summary>
        void VideoLogsDidUpdate()
        {
            ReloadContentText();
        }
        void InterstitialLogsDidUpdate()
        {
            ReloadContentText();
        }
        #endregion

        void CloseView()
        {
            DebugEventLogController.DismissDebugView();
        }

        void ChangeToConfig()
        {
            if (adType.Contains("video"))
            {
                _contentText.text = Singleton<DebugEventLogManager>.Instance.GetVideoConfig();
            }
            else
            {
                _contentText.text = Singleton<DebugEventLogManager>.Instance.GetInterstitialConfig();
            }

        }
        /// <summary>
        /// Shows the full unfiltered log and ignores the dropdown selections until the next reload.
        /// </summary>
        void ChangeToLog()
        {
            if (adType.Contains("video"))
            {
                _contentText.text = Singleton<DebugEventLogManager>.Instance.VideoLogs;
            }
            else
            {
                _contentText.text = Singleton<DebugEventLogManager>.Instance.IntersitialLogs;
            }
        }

        /// <summary>
        /// Clearing raises the manager's update event, which redraws this view through the
        /// subscriptions made in Start.
        /// </summary>
        void ClearLog()
        {
            if (adType.Contains("video"))
            {
                Singleton<DebugEventLogManager>.Instance.ClearVideoLogs();
            }
            else
            {
                Singleton<DebugEventLogManager>.Instance.ClearIntersLogs();
            }
        }

        /// <summary>
        /// The dropdown selections carry over to the new ad type.
        /// </summary>
        void ChangeAdType()
        {
            if (adType.Contains("video"))
            {
                adType = "inters";
            }
            else if (adType.Contains("inters"))
            {
                adType = "video";
            }
            adTypeText.text = "Type:" + adType;
            this.ReloadContentText();
        }


        /// <summary>
        /// Called only from Start, so names first seen after the view opened are not offered until
        /// the view is created again.
        /// </summary>
        void ReloadDropdown()
        {
            _statusDropdown.ClearOptions();
            _statusDropdown.AddOptions(Singleton<DebugEventLogManager>.Instance.GetStatusList());

            _platformDropdown.ClearOptions();
            _platformDropdown.AddOptions(Singleton<DebugEventLogManager>.Instance.GetPlatformList());
        }

        void ReloadContentText()
        {
            if (adType.Contains("video"))
            {
                _contentText.text = Singleton<DebugEventLogManager>.Instance.GetVideoLogs(selectedStatus, selectedPlatform);
            }
            else
            {
                _contentText.text = Singleton<DebugEventLogManager>.Instance.GetInterstitialLogs(selectedStatus, selectedPlatform);
            }
        }
    }    
}
