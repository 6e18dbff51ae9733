// Stand-in for the CharTween plug-in: DOTween tweens of single characters of a TMP text (offset, alpha, scale),
// held per character index instead of in the text mesh.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;

namespace CharTween
{
    public class CharTweener
    {
        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        readonly TMP_Text text;
        readonly Dictionary<int, Vector3> offsets = new Dictionary<int, Vector3>();
        readonly Dictionary<int, float> alphas = new Dictionary<int, float>();
        readonly Dictionary<int, float> scales = new Dictionary<int, float>();

        internal CharTweener(TMP_Text text) { this.text = text; }

        /// <summary>
        /// This counts the raw string's characters, so rich-text tags count too, unlike TextMesh
        /// Pro's parsed character count.
        /// </summary>
        public int CharacterCount { get { return text.text == null ? 0 : text.text.Length; } }

        public Vector3 GetOffset(int i) { Vector3 v; return offsets.TryGetValue(i, out v) ? v : Vector3.zero; }
        public float GetAlpha(int i) { float a; return alphas.TryGetValue(i, out a) ? a : 1f; }
        public float GetScale(int i) { float s; return scales.TryGetValue(i, out s) ? s : 1f; }

        public Tweener DOAnchorPosY(int charIndex, float endValue, float duration)
        {
            return TweenerCore<float>.Make(text, () => GetOffset(charIndex).y,
                y => { var o = GetOffset(charIndex); o.y = y; offsets[charIndex] = o; },
                _ => endValue, duration, Lerp);
        }

        public Tweener DOFade(int charIndex, float endValue, float duration)
        {
            return TweenerCore<float>.Make(text, () => GetAlpha(charIndex), a => alphas[charIndex] = a,
                _ => endValue, duration, Lerp);
        }

        public Tweener DOScale(int charIndex, float endValue, float duration)
        {
            return TweenerCore<float>.Make(text, () => GetScale(charIndex), s => scales[charIndex] = s,
                _ => endValue, duration, Lerp);
        }
    }

    public static class CharTweenerUtility
    {
        static readonly ConditionalWeakTable<TMP_Text, CharTweener> tweeners = new ConditionalWeakTable<TMP_Text, CharTweener>();

        public static CharTweener GetCharTweener(this TMP_Text text)
        {
            return tweeners.GetValue(text, t => new CharTweener(t));
        }
    }
}
