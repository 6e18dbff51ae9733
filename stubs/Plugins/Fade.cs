// Stand-in for the asset-store "Fade" (uGUI fade canvas): FadeIn darkens, FadeOut clears, each over `time`
// seconds of the simulated clock, then runs the callback. A new fade stops the running one.
using System;
using System.Collections;
using UnityEngine;

public class Fade : MonoBehaviour
{
    // 0 = clear, 1 = fully faded.
    public float Range;

    public void FadeIn(float time, Action callback)
    {
        StopAllCoroutines();
        StartCoroutine(Run(time, 1f, callback));
    }

    public void FadeOut(float time, Action callback = null)
    {
        StopAllCoroutines();
        StartCoroutine(Run(time, 0f, callback));
    }

    IEnumerator Run(float time, float target, Action callback)
    {
        float from = Range, t = 0f;
        while (t < time)
        {
            yield return null;
            t += Time.deltaTime;
            Range = Mathf.Lerp(from, target, time <= 0 ? 1f : t / time);
        }
        Range = target;
        if (callback != null) callback();
    }
}
