/*
 * Jitters the object's local position at random for a given time, counting overlapping shakes so
 * they share one rest position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakeObj : MonoBehaviour
{
    // The rest position, taken by the first of overlapping shakes and restored by the last.
    private Vector3 pos;
    private int shakes;

    public void Shake(float duration, float magnitude)
    {
        StartCoroutine(DoShake(duration, magnitude));
    }

    private IEnumerator DoShake(float duration, float magnitude)
    {
        if (shakes++ == 0) pos = transform.localPosition;

        float elapsed = 0.0F;

        while (elapsed < duration)
        {
            // Each frame offsets x and y by up to magnitude either way, e.g. magnitude 0.2 keeps x
            // within pos.x ± 0.2, while z stays at rest.
            float x = pos.x + Random.Range(-1f, 1f) * magnitude;
            float y = pos.y + Random.Range(-1f, 1f) * magnitude;

            transform.localPosition = new Vector3(x, y, pos.z);
            elapsed += Time.deltaTime;

            yield return null;
        }

        if (--shakes == 0) transform.localPosition = pos;
    }
}
