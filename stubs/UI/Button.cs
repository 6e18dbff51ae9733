// Stand-in for UnityEngine.UI.Button: onClick runs its listeners only while the button is interactable and active,
// as a press does in Unity.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
            internal Button owner;

            // A press: listeners run only when the owning button can be pressed.
            public new void Invoke()
            {
                if (!ReferenceEquals(owner, null) && (owner == null || !owner.IsInteractable())) return;
                base.Invoke();
            }
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get
            {
                if (m_OnClick == null) m_OnClick = new ButtonClickedEvent();
                m_OnClick.owner = this;
                return m_OnClick;
            }
            set { m_OnClick = value; }
        }
    }
}
