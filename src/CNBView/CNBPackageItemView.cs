/*
 * Base for a package counter. Subclasses supply the add image and the amount, and Update writes
 * the amount to the text every frame in full digits.
 */
using CNBData;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CNBView
{
    /// <summary>
    /// A counter of the user's package: its icon, the saved amount it follows, and the add image.
    /// </summary>
    public abstract class CNBPackageItemView : MonoBehaviour
    {
        public Image Icon;
        [SerializeField]
        private Text amount;

        protected abstract GameObject AddImg { get; }

        protected abstract int Amount { get; }

        private void Update()
        {
            amount.text = CNBDataMananger.Instance.NumberFormat(Amount, false);
        }

        public void UpdateAddImg(bool isShow, bool withAnim)
        {
            AddImg.SetActive(isShow);
            if (isShow && withAnim)
            {
                AddImg.transform.localScale = Vector3.zero;
                // Grows from 0 to full size in 0.2 s on unscaled time, so it still plays while
                // Time.timeScale is 0.
                AddImg.transform.DOScale(Vector3.one, 0.2f).SetUpdate(true);
            }
        }

        protected void ScaleAnimation()
        {
            // Scales the icon to 1.2x in 0.1 s, then back to 1 in 0.1 s, on unscaled time.
            DOTween.Sequence().Append(Icon.transform.DOScale(Vector3.one * 1.2f, 0.1f)).Append(Icon.transform.DOScale(Vector3.one, 0.1f)).SetUpdate(true);
        }
    }
}
