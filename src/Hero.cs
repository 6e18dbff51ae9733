using UnityEngine;

/// <summary>
/// The hero walking the egg maps (tag "Hero"). The first one becomes s_hero and lives on across
/// scene loads until TamagoCanvas.DestroyOfDontDestroyObjects or EventNPC destroys it; a copy
/// found in a later scene removes itself. Its TouchPoint moves it.
/// </summary>
public class Hero : MonoBehaviour
{
    public static Hero s_hero;

    /// <summary>
    /// The TouchPoint on this same object, looked up in Awake (not a scene reference).
    /// </summary>
    public TouchPoint touchPoint { get; private set; }

    void Awake()
    {
        if (s_hero != null && s_hero != this)
        {
            Destroy(gameObject);
            return;
        }
        s_hero = this;
        touchPoint = GetComponent<TouchPoint>();
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Init runs once, for the hero that was kept.
        if (s_hero == this)
        {
            touchPoint.Init();
        }
    }
}
