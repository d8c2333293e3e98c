using CNBData;
using CNBGame;
using UnityEngine;
using UnityEngine.UI;

namespace CNBView
{
    /// <summary>
    /// Shows the coins earned while away; its button adds them and closes the view.
    /// </summary>
    public class CNBOfflineCoinView : MonoBehaviour
    {
        [SerializeField]
        private Text coinText;
        [SerializeField]
        private Button getBtn;

        private int coin;

        public void InitUI(int coin)
        {
            this.coin = coin;
            coinText.text = CNBDataMananger.Instance.NumberFormat(coin, false);
        }

        private void Start()
        {
            getBtn.onClick.AddListener(() =>
            {
                CNBDataMananger.Instance.Coin += coin;
                WindowManager.CloseView(CNBViewTypeConst.CNBOfflineCoinView);
            });
        }
    }
}
