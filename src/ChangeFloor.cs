using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeFloor : MonoBehaviour
{

    [SerializeField]
    private string floorName;

    // Start is called before the first frame update
    void Start()
    {

    }

    //主人公がポイントに入る
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Hero")
        {
            // The scene name is the fixed prefix plus the floor name set in the editor.
            SceneManager.LoadScene("TamagoMap" + floorName);
        }
    }


}
