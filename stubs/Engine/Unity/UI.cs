// Stand-in for Unity's UI buttons, images and events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction _call) => listeners.Add(_call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
                listener();
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// There is no click handling here: onClick runs only when invoked, unlike Unity, which invokes
    /// it on a pointer click if the button is interactable.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
        internal override string Shows() => interactable ? "<button>" : "<button: off>";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        /// <summary>Sizes the image to its sprite; nothing has a size here.</summary>
        public void SetNativeSize() { }
        internal override string Shows() => sprite ? "[" + sprite.name + (fillAmount < 1 ? " " + fillAmount.ToString("0.00") : "") + "]" : null;
    }
}
