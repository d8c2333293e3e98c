/*
 * Diamond counter: addDiamond is the add image it toggles, the saved diamond total is its amount,
 * and DiamondScaleAnimation pulses its icon.
 */
using CNBData;
using UnityEngine;

namespace CNBView
{
    public class CNBDiamondView : CNBPackageItemView
    {
        public GameObject addDiamond;

        protected override GameObject AddImg
        {
            get { return addDiamond; }
        }

        protected override int Amount
        {
            get { return CNBDataMananger.Instance.Diamond; }
        }

        public void DiamondScaleAnimation()
        {
            ScaleAnimation();
        }
    }
}
