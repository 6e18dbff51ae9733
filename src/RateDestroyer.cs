/*
 * On Awake, destroys its object with a chance of rate percent. A rate of 0 never destroys it, and
 * a rate above 100 always does.
 */
using UnityEngine.UI;
using UnityEngine;

public class RateDestroyer : MonoBehaviour
{

    [SerializeField]
    float rate;

    void Awake()
    {
        float roll = Random.Range(0f, 100f);
        if(roll < rate)
        {
            Destroy(this.gameObject);
        }
    }
}
