using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour
{
    public void Tap()
    {
        // Only the outing's NewAreaSelect scene returns to Ikusei; in other scenes the tap does nothing.
        if(SceneManager.GetActiveScene().name == "NewAreaSelect")
        {
            SceneLoder.Instance.FadeLoad("Ikusei");
        }
    }
}
