using CNBGame;
using CNBView;
using UnityEngine;

namespace CNBWindow
{
    /// <summary>
    /// Passes view requests to WindowManagerV2 on layer 5, and shows the play guide with a count of
    /// how often it has been shown.
    /// </summary>
    public class CNBTopWindow : Singleton<CNBTopWindow>
    {
        /// <summary>
        /// Counts guide openings since this singleton was created and is passed to the guide view.
        /// </summary>
        int _showPlayGameGuideTimes = 0;

        public void CreateWindow()
        {
            WindowManagerV2.GetWindow(5,true,20);
        }

        public bool CheckView(string windowName)
        {
            return WindowManagerV2.GetView(windowName,5);
        }

        public GameObject ShowView(string windowName)
        {
            int depth = 20;
            // Only the upgrade guide opens at depth 2; every other view opens at depth 20.
            if (string.Equals(windowName,"CNBUpgradeGuideView"))
            {
                depth = 2;
            }
            return WindowManagerV2.ShowView(windowName, 5, false, true, true, depth);
        }

        public void CloseView(string windowName)
        {
            // The name is not used; the call closes whatever is on layer 5.
            WindowManagerV2.CloseView(5);
        }

        public void ShowPlayGameGuide(Vector3 gunCarriagePosition, GameObject brick, bool swipeLeft)
        {
            _showPlayGameGuideTimes++;
            // The guide opens at depth 0 with all three flags off, unlike views opened through
            // ShowView.
            var guideView =   WindowManagerV2.ShowView("CNBGuideView", 5, false, false, false, 0).GetComponent<CNBGameGuideView>();
            guideView.RefreshUI(gunCarriagePosition, brick, swipeLeft, _showPlayGameGuideTimes);
        }
    }
}
