// Stand-in for DOTween (DG.Tweening), which is not to be had here: a scale tween on a Transform that the
// frames of UnityEngine's stand-in advance. Only the members that the character module calls.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Brings the transform's scale from its value now to endValue over duration seconds of frames.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue,
            float duration)
        {
            Vector3 start = target.localScale;
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration, t =>
                target.localScale = new Vector3(start.x + (endValue.x - start.x) * t,
                    start.y + (endValue.y - start.y) * t, start.z + (endValue.z - start.z) * t));
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions>
    {
        private readonly Action<float> apply;
        private readonly float duration;
        private float elapsed;
        private bool killed;

        internal TweenerCore(Component target, float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            Time.frameUpdates.Add(() => !killed && !target.gameObject.destroyed && Step());
        }

        private bool Step()
        {
            elapsed += Time.deltaTime;
            apply(Math.Min(elapsed / duration, 1));
            return elapsed < duration;
        }

        public void Kill()
        {
            killed = true;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }
}
