/*
 * Keeps this object across scene loads, unless more than one LoadCanvas exists, in which case this
 * object is destroyed.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    private void Awake()
    {
        LoadCanvas[] loadCanvas = FindObjectsOfType<LoadCanvas>();
        if (loadCanvas.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
