/*
 * Persistent loading overlay kept as a single instance across scenes; SceneLoad fades to black
 * through a scene Fade when one exists, otherwise shows the loading child and loads at once, and
 * CloseChild hides the child after waitTime seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadCanvas : MonoBehaviour
{

    //ローディングの子
    [SerializeField]
    private GameObject childObject;

    public float waitTime = 0.5f;

    //最初はエラーを吐くから　対処
    private void Awake()
    {

        LoadCanvas[] loadCanvases = FindObjectsOfType<LoadCanvas>();
        // The array includes this instance, so a count above one means an earlier copy already
        // persists and this new one is removed.
        if (loadCanvases.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);

        }
    }

    public void SceneLoad(string SceneName)
    {
        Fade fade = FindObjectOfType<Fade>();
        if (fade)
        {
            // 暗転開始
            fade.FadeIn(1f, () =>
            {
                
                //暗転終了後、画面遷移
                SceneManager.LoadScene(SceneName);

            });

            
        }
        else
        {
            //Loading表示
            ShowChild();

            //画面遷移
            SceneManager.LoadScene(SceneName);
        }
    }


    //loading表示
    public void ShowChild()
    {
        childObject.SetActive(true);
    }

    //loading非表示
    public void CloseChild()
    {
        //この下のメソッドを呼ぶ
        Invoke("CloseSelf", waitTime);
    }

    //loading非表示
    private void CloseSelf()
    {
        childObject.SetActive(false);
    }

}
