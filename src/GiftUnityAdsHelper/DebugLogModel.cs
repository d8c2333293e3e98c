/*
 * One log entry for the debug screen, holding the event fields and a ready-made display line. Both
 * constructors call BulidLogString, which stamps the current time and wraps the line in a Unity
 * rich-text color tag chosen by stage. Callers that change fields afterwards, such as the reward
 * flag, must call it again.
 */
using System;

namespace GiftUnityAdsHelper
{
    public class DebugLogModel
    {
        public string log;

        public string platform;
        public string placementId;
        public AdLogStage status;

        public string error;
        public bool hasRewardAfterClosed;
        public string adType;
        public string debugInfo;

        private string textColor;


        /// <summary>
        /// Entry for an ad lifecycle stage; isVideo only sets the "Video" or "Interstitial" label
        /// in the text.
        /// </summary>
        public DebugLogModel(string platform,string placementId, AdLogStage status,  string error,bool isVideo = true)
        {
            this.platform = platform;
            this.placementId = placementId;
            this.status = status;
            this.error = error;
            this.adType = isVideo ? "Video" : "Interstitial";
            BulidLogString();
        }


        /// <summary>
        /// Developer note entry with status DEBUG. Its platform and placementId stay null, and the
        /// line holds only the time, the label and the note.
        /// </summary>
        public DebugLogModel(string debugInfo, bool isVideo = true)
        {
            this.status = AdLogStage.DEBUG;
            this.adType = isVideo ? "Video" : "Interstitial";
            this.debugInfo = debugInfo;
            BulidLogString();
        }
        /// <summary>
        /// Rebuilds the whole line on each call, so the timestamp is the time of the latest build,
        /// to the millisecond. Example: a failed video load becomes "&lt;color=Red&gt;time: Video:
        /// LoadFailed, admob, abc", then a line break, the error text and "&lt;/color&gt;".
        /// </summary>
        public  void BulidLogString()
        {
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
           string logMsg = null;
            // White is the default; LoadOK turns the line green and the two failure stages turn it
            // red, while other stages stay white.
            this.textColor = "White";

            switch (this.status)
            {
                case AdLogStage.WillRequest:
                    {
                        logMsg = time + ": " + this.adType + ": WillRequest, " + this.platform + ", " + this.placementId;
                        break;
                    }
                case AdLogStage.DidRequest:
                    {
                        logMsg = time + ": " + this.adType + ": DidRequest, " + this.platform + ", " + this.placementId;
                        break;
                    }
                case AdLogStage.LoadOK:
                    {
                        logMsg = time + ": " + this.adType + ": LoadOK, " + this.platform + ", " + this.placementId;
                        this.textColor = "Green";
                        break;
                    }
                case AdLogStage.LoadFailed:
                    {
                        // Failures put the error text on its own line below the event line.
                        logMsg = time + ": " + this.adType + ": LoadFailed, " + this.platform + ", " + this.placementId + "\n" + this.error;
                        this.textColor = "Red";
                        break;
                    }
                case AdLogStage.PlayOK:
                    {
                        logMsg = time + ": " + this.adType + ": PlayOK, " + this.platform + ", " + this.placementId;
                        break;
                    }
                case AdLogStage.PlayFailed:
                    {
                        logMsg = time + ": " + this.adType + ": PlayFailed, " + this.platform + ", " + this.placementId + "\n" + this.error;
                        this.textColor = "Red";
                        break;
                    }
                case AdLogStage.Impression:
                    {
                        logMsg = time + ": " + this.adType + ": Impression, " + this.platform + ", " + this.placementId;
                        break;
                    }
                case AdLogStage.Click:
                    {
                        logMsg = time + ": " + this.adType + ": Click, " + this.platform + ", " + this.placementId;
                        break;
                    }
                case AdLogStage.Close:
                    {
                        // The reward flag prints as True or False, through bool's string form.
                        logMsg = time + ": " + this.adType + ": Close, " + this.platform + ", " + this.placementId + " reward:" + this.hasRewardAfterClosed;
                        break;
                    }
                case AdLogStage.DEBUG:
                    {
                        logMsg = time + ": " + this.adType + ": " + this.debugInfo;
                        break;
                    }    
            }
            // A status with no case here leaves logMsg null, which produces an empty colored tag.
            this.log = $"<color={this.textColor}>{logMsg}</color>";
        }
    }
}
