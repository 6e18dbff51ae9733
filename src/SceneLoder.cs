/*
 * Loads a scene by name through one eagerly created instance, first fading in over one second when
 * an object named FadeCanvas with a Fade component is found.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoder
{
    private static SceneLoder instance = new SceneLoder();
    private Fade fade;

    public static SceneLoder Instance
    {
        get
        {
            return instance;
        }
    }

    public void FadeLoad(string sceneName)
    {
        if (GameObject.Find("FadeCanvas"))
        {
            fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
        }
        // A cached Fade destroyed along with an earlier scene tests false under Unity's object
        // equality, so the scene then loads directly.
        if (fade)
        {
            fade.FadeIn(1.0f, () => SceneManager.LoadScene(sceneName));
        }
        else
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
