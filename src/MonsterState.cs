using UnityEngine;

public class MonsterState : MonoBehaviour
{
    [SerializeField]
    private GameObject icon;

    /// <summary>
    /// Shows the icon when visible is true, hides it otherwise.
    /// </summary>
    public void SetState(bool visible)
    {
        icon.SetActive(visible);
    }
}
