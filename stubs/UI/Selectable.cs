// Stand-in for UnityEngine.UI.Selectable: the base of UI controls, with their interactable switch.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        // As Unity's Selectable.IsInteractable: interactable, and on an active object.
        public virtual bool IsInteractable()
        {
            return m_Interactable && isActiveAndEnabled;
        }
    }
}
