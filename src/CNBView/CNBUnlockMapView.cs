using CNBGame;
using UnityEngine;
using UnityEngine.UI;

namespace CNBView
{
    /// <summary>
    /// Announces a newly unlocked map and moves it from the ready list to the unlocked skins.
    /// </summary>
    public class CNBUnlockMapView : MonoBehaviour
    {
        [SerializeField]
        private Text mapName;
        [SerializeField]
        private Button closeBtn;

        private void Start()
        {
            closeBtn.onClick.AddListener(() => WindowManager.CloseView(CNBViewTypeConst.CNBUnlockMapView));
        }

        public void initData(CNBSkinConditionModel model)
        {
            mapName.text = model.Name;
            CNBSkinManager.Instance.ReadyUnlockSkinDic.Remove(model.ID);
            CNBSkinManager.Instance.AddUnlockedSkinName(model.ID);
        }
    }
}
