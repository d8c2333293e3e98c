using DG.Tweening;
using UnityEngine;

namespace CNBAnimation
{
    /// <summary>
    /// Scales its object in when shown and out, then hides it, when dismissed.
    /// </summary>
    public class CNBInOutAnim : MonoBehaviour
    {
        private const float AnimTime = 0.2f;

        public void Show()
        {
            gameObject.SetActive(true);
            transform.DOScale(Vector3.one, AnimTime).SetUpdate(true);
        }

        public void Dismiss()
        {
            DOTween.Sequence().Append(transform.DOScale(Vector3.zero, AnimTime)).AppendCallback(() => gameObject.SetActive(false)).SetUpdate(true);
        }
    }
}
