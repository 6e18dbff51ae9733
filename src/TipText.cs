/*
 * Each character of succesText gets its own DOTween sequence through CharTween. All of these are
 * inserted into one master sequence at staggered start times. When the master sequence completes,
 * it runs the optional callback set by SetCallBack and then destroys the object.
 */
using UnityEngine;
using CharTween;
using DG.Tweening;

/// <summary>
/// Tip popup: each letter of succesText bounces in, settles and fades; the object destroys itself
/// once the last letter has finished.
/// </summary>
public class TipText : MonoBehaviour
{
    private EndCallback endCallback;
    public delegate void EndCallback();
    [SerializeField]
    private GameObject succesText;
    [SerializeField]
    private TMPro.TextMeshProUGUI text;

    
    void Start() 
    {
        var tmpText = succesText.GetComponent<TMPro.TMP_Text>();
        var tweener = tmpText.GetCharTweener();
        int charCount = tweener.CharacterCount;

        Sequence seq = DOTween.Sequence();

        int firstChar = 0;
        int lastChar = charCount - 1;

        for (int i = firstChar; i <= lastChar; i++)
        {
            // Start times are spread over the first second. With 5 characters they are 0, 0.2,
            // 0.4, 0.6 and 0.8 s.
            float startTime = Mathf.Lerp(0.0f, 1.0f, (float)(i - firstChar) / (lastChar - firstChar + 1));

            Sequence letterSeq = DOTween.Sequence();

            // Each letter takes 1.5 s in all. It rises to Y 5 over 0.5 s while fading and scaling
            // in from 0, bounces back to 0 over 0.5 s, then fades out over 0.5 s.
            letterSeq.Append(
                tweener.DOAnchorPosY(i, 5, 0.5f)
                    .SetEase(Ease.InOutCubic)
            )
            .Join(
                tweener.DOFade(i, 0, 0.5f).From()
            )
            .Join(
                tweener.DOScale(i, 0, 0.5f).From()
                    .SetEase(Ease.OutBack, 3)
            )
            .Append(
                tweener.DOAnchorPosY(i, 0, 0.5f)
                    .SetEase(Ease.OutBounce)
            )
            .Append(
                tweener.DOFade(i, 0, 0.5f)
            );

            seq.Insert(startTime, letterSeq);

        }
        seq.OnComplete(() => 
        {
            if (endCallback != null)
            {
                endCallback();
            }
            Destroy(gameObject);
        });
    }

    public void SetCallBack(EndCallback endCallback)
    {
        this.endCallback = endCallback;
    }

    /// <summary>
    /// This writes to the separate text field, not to succesText.
    /// </summary>
    public void SetText(string t)
    {
        text.text = t;
    }
}
