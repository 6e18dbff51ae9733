/*
 * While switched on, pins the scroll view to its top every frame, overriding any drag; OnAnim(0)
 * switches it off and any other value switches it on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollControl : MonoBehaviour
{
    [SerializeField]
    private ScrollRect scrollRect;
    private bool onAnim;

    private void Update()
    {
        if (onAnim)
        {
            scrollRect.verticalNormalizedPosition = 1;
        }
    }

    public void OnAnim(int i)
    {
        if (i == 0)
        {
            onAnim = false;
        }
        else
        {
            onAnim = true;
        }
    }
}
