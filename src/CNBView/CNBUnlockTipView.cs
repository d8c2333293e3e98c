/*
 * Popup showing how a skin is unlocked. initData copies in the description, and the close button
 * closes this view through WindowManager.
 */
using CNBGame;
using UnityEngine;
using UnityEngine.UI;

namespace CNBView
{
    /// <summary>
    /// Tells how a skin is unlocked.
    /// </summary>
    public class CNBUnlockTipView : MonoBehaviour
    {
        [SerializeField]
        private Text description;
        [SerializeField]
        private Button closeBtn;

        private void Start()
        {
            closeBtn.onClick.AddListener(() => WindowManager.CloseView(CNBViewTypeConst.CNBUnlockTipView));
        }

        public void initData(CNBStoreItem.StoreSkinBean bean)
        {
            description.text = bean.Description;
        }
    }
}
