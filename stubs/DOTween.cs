// Stand-in for DOTween (DG.Tweening): the two tweens the scripts call, which change their value
// evenly over the duration on the engine's frame loop.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Unlike DOTween, which returns the tween and eases with OutQuad by default, these return
    /// nothing and change the value linearly.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static void DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = target.fillAmount;
            Tween(target, duration, t => target.fillAmount = from + (endValue - from) * t);
        }

        public static void DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            Tween(target, duration, t => target.localScale = new Vector3(
                from.x + (endValue - from.x) * t, from.y + (endValue - from.y) * t, from.z + (endValue - from.z) * t));
        }

        static void Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            float start = Time.time;
            Action step = null;
            step = () =>
            {
                float t = duration <= 0 ? 1 : Math.Min(1, (Time.time - start) / duration);
                if (target == null)
                {
                    ConsoleHost.Remove(step);
                    return;
                }
                apply(t);
                if (t >= 1)
                {
                    ConsoleHost.Remove(step);
                }
            };
            ConsoleHost.EachFrame(step);
        }
    }
}
