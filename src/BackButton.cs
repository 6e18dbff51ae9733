using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour
{
    public void Tap()
    {
        // Only the AreaSelect scene returns to Ikusei; in other scenes the tap does nothing.
        if(SceneManager.GetActiveScene().name == "AreaSelect")
        {
            SceneLoder.Instance.FadeLoad("Ikusei");
        }
    }
}
