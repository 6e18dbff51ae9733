using UnityEngine;

public class MonsterState : MonoBehaviour
{
    [SerializeField]
    private GameObject icon;

    /// <summary>
    /// Shows the icon when b is true, hides it otherwise.
    /// </summary>
    public void SetState(bool b)
    {
        icon.SetActive(b);
    }
}
