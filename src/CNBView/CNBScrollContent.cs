using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CNBView
{
    /// <summary>
    /// A row of items with one centred; the end of a drag moves it one item in the drag's
    /// direction.
    /// </summary>
    public class CNBScrollContent : MonoBehaviour, IEndDragHandler
    {
        [SerializeField]
        private float itemWidth = 600;

        public int index;

        public void OnEndDrag(PointerEventData eventData)
        {
            float drag = eventData.position.x - eventData.pressPosition.x;
            int next = drag < 0 ? index + 1 : drag > 0 ? index - 1 : index;
            index = System.Math.Clamp(next, 0, transform.childCount - 1);
            transform.DOLocalMoveX(-index * itemWidth, 0.3f);
        }
    }
}
