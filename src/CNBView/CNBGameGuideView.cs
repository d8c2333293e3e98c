using UnityEngine;
using UnityEngine.UI;

namespace CNBView
{
    /// <summary>
    /// Shows the player where to swipe: the hand stands at the gun carriage and the tip names the
    /// direction, the brick to hit and which guide this is.
    /// </summary>
    public class CNBGameGuideView : MonoBehaviour
    {
        [SerializeField]
        private Transform hand;
        [SerializeField]
        private Text tip;

        public void RefreshUI(Vector3 gunCarriagePosition, GameObject brick, bool swipeLeft, int showTimes)
        {
            hand.localPosition = gunCarriagePosition;
            tip.text = string.Format("Guide {0}: swipe {1} to hit {2}", showTimes, swipeLeft ? "left" : "right", brick.name);
        }
    }
}
