/*
 * Holds the string identifiers passed to WindowManager.ShowView and CloseView to open and close
 * each screen. Some carry a folder prefix such as HomeView/ or StoreView/.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CNBGame
{
    public class CNBViewTypeConst
    {
        public const string CNBHomeView = "HomeView/CNBHomeView";
        public const string CNBGameView = "CNBGameView";
        /// <summary>
        /// The name says skin, but the path points at the cannon store view; CNBMapSkinView below
        /// is built the same way.
        /// </summary>
        public const string CNBCannonSkinView = "StoreView/CNBCannonStoreView";
        public const string CNBCoinView = "CNBCoinView";
        public const string CNBCompleteLevelView = "CNBCompleteLevelView";
        public const string CNBOfflineCoinView = "CNBOfflineCoinView";
        public const string CNBMapSkinView = "StoreView/CNBMapStoreView";
        /// <summary>
        /// The relive screen closes itself through this identifier.
        /// </summary>
        public const string CNBContinueView = "CNBContinueView";
        public const string CNBResultView = "CNBResultView";
        public const string CNBScoreView = "CNBScoreView";
        public const string CNBSettingView = "CNBSettingView";
        public const string CNBUnlockMapView = "CNBUnlockMapView";
        public const string CNBUnlockTipView = "CNBUnlockTipView";

        public const string CNBHomeViewBottom = "HomeView/BottomContainer";
        /// <summary>
        /// Ends in a slash, so it is a prefix to append names to rather than a view path.
        /// </summary>
        public const string CNBStoreSpritePath = "StoreView/";
    }
}
