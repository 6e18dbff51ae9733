using UnityEngine;
using DG.Tweening;

public class PopWindow : MonoBehaviour
{
    RectTransform rTransform;
    Vector2 scale;
    Vector3 punchPower = new Vector3(0.08f, 0.08f, 0.1f);

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// サンプル。PopしたときにPopするようにしていたので何度も実行される場合はいらないかもしれないので
    /// すでに出来ているものなので状況に応じて使う。
    /// </summary>
    void OnEnable()
    {
        /*▼パンチスケールするオブジェクトの RectTransform を取得する----------------------*/
        if (rTransform == null)
        {
            // The resting scale is captured only on the first enable, so a later enable during a
            // running punch still returns to the original size.
            rTransform = this.GetComponent<RectTransform>();
            scale = rTransform.localScale;
        }

        /*▼DOPunchScale で拡大率を変化する-----------------------------------------------*/
        /*
         * パラメータ ①
         * Punch (衝撃) 方向
         * 
         * パラメータ ② DURATION
         * アニメーションの再生時間。
         * 
         * パラメータ ③ VIBRATO
         * 衝撃を受けた際の頻度 (回数)。
         * 値が大きいほどブルブルします。10 ～ 20 が自然な動きかと思われます。
         * 
         * パラメータ ④ ELASTICITY
         * 衝撃によって伸び縮みするときの周期。
         */
        rTransform.DOPunchScale(punchPower, 0.2f, 10, 1.0f)
            .SetDelay(0.05f/*少し遅らせないと見えない、何故なのかはわかりません。*/)

            /*▼アニメーション完了時に実行------*/
            .OnComplete(() =>
            {
                // Snaps back to the captured scale so repeated pops never leave the window
                // resized.
                rTransform.localScale = scale;
            });
    }
}
