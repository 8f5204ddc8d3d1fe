// Stand-in for the DOTween library (DG.Tweening): the two tweens the scripts use, advanced by the
// stand-in engine's frame loop.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>The alpha reaches endValue over the duration; at once for 0.</summary>
        public static void DOFade(this Graphic target, float endValue, float duration) => Engine.Run(Fade(target, endValue, duration), null);

        /// <summary>The text appears letter by letter over the duration.</summary>
        public static void DOText(this Text target, string endValue, float duration) => Engine.Run(Type(target, endValue, duration), null);

        static IEnumerator Fade(Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            for (float t = Time.deltaTime; t < duration && target; t += Time.deltaTime)
            {
                target.color.a = start + (endValue - start) * t / duration;
                yield return null;
            }
            target.color.a = endValue;
        }

        static IEnumerator Type(Text target, string endValue, float duration)
        {
            for (float t = Time.deltaTime; t < duration && target; t += Time.deltaTime)
            {
                target.text = endValue.Substring(0, (int)(endValue.Length * t / duration));
                yield return null;
            }
            target.text = endValue;
        }
    }
}
