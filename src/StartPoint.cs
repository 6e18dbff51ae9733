using UnityEngine;

public class StartPoint : MonoBehaviour
{
    [SerializeField]
    private int bgmNumber;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.Instance.PlayBGM(bgmNumber);
        // Puts the hero at this spawn point when the scene starts, after starting the scene's
        // music.
        Hero.s_hero.transform.position = transform.position;

        Fade fade = FindObjectOfType<Fade>();
        if (fade)
        {
            fade.FadeOut(1f);
        }
    }

}
