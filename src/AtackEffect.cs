/*
 * Swaps in an animator controller loaded from Resources by name, and destroys the effect object
 * when EndAnim runs.
 */
using UnityEngine;

public class AtackEffect : MonoBehaviour
{
    public void SetAnim(string animName)
    {
        GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animator/" + animName);
    }

    public void EndAnim()
    {
        Destroy(this.gameObject);
    }
}
