using UnityEngine.UI;
using UnityEngine;

public class RateDestroyer : MonoBehaviour
{

    [SerializeField]
    float rate;

    void Awake()
    {
        float x = Random.Range(0f, 100f);
        if(x < rate)
        {
            Destroy(this.gameObject);
        }
    }
}
