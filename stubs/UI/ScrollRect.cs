// Stand-in for UnityEngine.UI.ScrollRect: holds its scroll position (1 = top, 0 = bottom).
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] private float m_VerticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = Mathf.Clamp01(value); }
        }
    }
}
