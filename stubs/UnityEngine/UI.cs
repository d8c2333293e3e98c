// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events), pointer events
// (UnityEngine.EventSystems) and the purchasing Product: state and callbacks, no drawing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToList())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>
        /// In the stand-in a one-line screen: x counts the characters of a shown text.
        /// </summary>
        public Vector2 position;
        public Vector2 pressPosition;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Empty here, while Unity's Purchasing Product carries its definition, metadata and receipt.
    /// </summary>
    public class Product
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        private string _text = "";

        public virtual string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
        }

        private int _value;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get { return _value; }
            set
            {
                // Unity's Dropdown clamps the new value to the options' range and refreshes its
                // shown caption; this setter does neither.
                if (_value != value)
                {
                    _value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            _value = 0;
        }

        public void AddOptions(List<string> texts)
        {
            options.AddRange(texts.Select(t => new OptionData { text = t }));
        }
    }
}
