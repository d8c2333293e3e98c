/*
 * Coin counter: coinUI is the add image it toggles, the saved coin total is its amount, and
 * CoinScaleAnimation pulses its icon.
 */
using CNBData;
using UnityEngine;

namespace CNBView
{
    public class CNBCoinView : CNBPackageItemView
    {
        public GameObject coinUI;

        protected override GameObject AddImg
        {
            get { return coinUI; }
        }

        protected override int Amount
        {
            get { return CNBDataMananger.Instance.Coin; }
        }

        public void CoinScaleAnimation()
        {
            ScaleAnimation();
        }
    }
}
