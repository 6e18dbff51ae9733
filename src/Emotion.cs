/*
 * Spawns four heart sprites from the Prefabs/Heart resource and animates each with DOTween. Each
 * heart makes a 0.8 s InQuad move to its own fixed local position. The move's OnComplete then
 * starts a 0.3 s fade of the SpriteRenderer alpha to zero, and the fade ends by destroying that
 * heart. Hearts 1 to 3 also rotate about Z over 1 s, in parallel with the move.
 */
using UnityEngine;
using DG.Tweening;

public class Emotion : MonoBehaviour
{
    public void heart()
    {
        GameObject heartPrefab = (GameObject)Resources.Load("Prefabs/Heart");
        GameObject[] heart = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each heart is instantiated without a parent, so the local positions below are world
            // positions.
            heart[i] = Instantiate(heartPrefab);
        }

        heart[0].transform.DOLocalMove(new Vector3(0.63f, 2.8f, 0), 0.8f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            DOTween.ToAlpha(() => heart[0].GetComponent<SpriteRenderer>().color, a => heart[0].GetComponent<SpriteRenderer>().color = a, 0, 0.3f).OnComplete(() => { Destroy(heart[0]); });
        });
        heart[1].transform.DOLocalMove(new Vector3(2.4f, 1.3f, 0), 0.8f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            DOTween.ToAlpha(() => heart[1].GetComponent<SpriteRenderer>().color, a => heart[1].GetComponent<SpriteRenderer>().color = a, 0, 0.3f).OnComplete(() => { Destroy(heart[1]); });
        });
        // The rotation runs alongside the move and ends before the fade finishes, about 1.1 s
        // after the start.
        heart[1].transform.DORotate(new Vector3(0, 0, -12), 1);
        heart[2].transform.DOLocalMove(new Vector3(-1, 1.8f, 0), 0.8f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            DOTween.ToAlpha(() => heart[2].GetComponent<SpriteRenderer>().color, a => heart[2].GetComponent<SpriteRenderer>().color = a, 0, 0.3f).OnComplete(() => { Destroy(heart[2]); });
        });
        heart[2].transform.DORotate(new Vector3(0, 0, 8), 1);
        heart[3].transform.DOLocalMove(new Vector3(-2.3f, 1.1f, 0), 0.8f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            DOTween.ToAlpha(() => heart[3].GetComponent<SpriteRenderer>().color, a => heart[3].GetComponent<SpriteRenderer>().color = a, 0, 0.3f).OnComplete(() => { Destroy(heart[3]); });
        });
        heart[3].transform.DORotate(new Vector3(0, 0, 18), 1);
    }
}
