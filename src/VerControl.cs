/*
 * Smoothly moves a UI Slider toward a target. SetValue stores the target, and Update eases the
 * cached value toward it and writes it back each frame.
 */
using UnityEngine;

public class VerControl : MonoBehaviour
{
    private float max;
    private float value;
    private float nextValue;

    private bool chengeF;

    void Start() 
    {
        max = GetComponent<UnityEngine.UI.Slider>().maxValue;
        value = GetComponent<UnityEngine.UI.Slider>().value;
    }
    void Update() 
    {
        if (chengeF)
        {
            float d = value - nextValue;
            // Each frame removes 3*deltaTime of the remaining gap. For example, a gap of 30 at
            // 0.02 s per frame moves 1.8.
            value -= (d) * Time.deltaTime * 3;
            // Once within 0.5 of the target, the value snaps to it and easing stops.
            if (value < nextValue + 0.5f && value > nextValue - 0.5f)
            {
                value = nextValue;
                chengeF = false;
            }
            GetComponent<UnityEngine.UI.Slider>().value = value;
        }
    }

    public void SetValue(float target)
    {
        max = GetComponent<UnityEngine.UI.Slider>().maxValue;
        this.nextValue = target;
        chengeF = true;
    }
}
