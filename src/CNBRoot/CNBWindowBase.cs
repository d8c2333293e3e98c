using System;
using DG.Tweening;
using UnityEngine;

namespace CNBRoot
{
    /// <summary>
    /// A window that scales in when it starts and scales out when closed; after the close
    /// animation it runs DestroyAction, then AfterCloseAnim.
    /// </summary>
    public class CNBWindowBase : MonoBehaviour
    {
        private const float AnimTime = 0.2f;

        public Action AfterCloseAnim;

        protected void OnAwake()
        {
            transform.localScale = Vector3.zero;
        }

        protected void OnStart()
        {
            transform.DOScale(Vector3.one, AnimTime).SetUpdate(true);
        }

        public void Close()
        {
            DOTween.Sequence().Append(transform.DOScale(Vector3.zero, AnimTime)).AppendCallback(() =>
            {
                DestroyAction();
                if (AfterCloseAnim != null)
                {
                    AfterCloseAnim();
                }
            }).SetUpdate(true);
        }

        protected virtual void DestroyAction()
        {
            Destroy(gameObject);
        }
    }
}
