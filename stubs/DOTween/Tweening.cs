// Stand-in for the DG.Tweening library: the tweens that the game's scripts start. A tween runs on the
// engine's frames, in scaled time, from the value it starts at to its end value, then calls
// OnComplete. A hidden runner object, kept across scenes, plays them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Only four eases are defined here, while DOTween's Ease has many more. Any value other than
    /// the first three falls through to the InOutQuad curve in Eased.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed;

        internal static Tweener To(Object target, float duration, Action<float> apply)
        {
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            TweenRunner.Add(tween);
            return tween;
        }

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2 - t);
                default: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            }
        }
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (!runner)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(tween);
        }

        /// <summary>
        /// DOKill here always stops tweens where they are. DOTween's DOKill also takes an optional
        /// complete argument that can jump them to their end values; that argument does not exist
        /// here.
        /// </summary>
        internal static void Kill(Object target)
        {
            if (runner) foreach (Tweener tween in runner.tweens) if (tween.target == target) tween.killed = true;
        }

        void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.killed || !tween.target) continue;
                tween.elapsed += Time.deltaTime;
                float t = tween.duration > 0 ? Math.Min(tween.elapsed / tween.duration, 1) : 1;
                tween.apply(tween.Eased(t));
                if (t < 1) continue;
                tween.killed = true;
                tween.onComplete?.Invoke();
            }
            tweens.RemoveAll(tween => tween.killed || !tween.target);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener SetEase(this Tweener tween, Ease ease)
        {
            tween.ease = ease;
            return tween;
        }

        public static Tweener OnComplete(this Tweener tween, TweenCallback action)
        {
            tween.onComplete = action;
            return tween;
        }
    }

    /// <summary>
    /// These shortcuts read the start value at the moment they are called. DOTween reads it when
    /// the tween first starts playing. So if the property changes between the call and the next
    /// frame, the tween here still starts from the older value.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = target.color;
            return Tweener.To(target, duration, t => target.color = Color.LerpUnclamped(start, endValue, t));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = target.alpha;
            return Tweener.To(target, duration, t => target.alpha = start + (endValue - start) * t);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return Tweener.To(target, duration, t => target.localScale = start + (endValue - start) * t);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float start = target.localScale.x;
            return Tweener.To(target, duration, t =>
                target.localScale = new Vector3(start + (endValue - start) * t, target.localScale.y, target.localScale.z));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return Tweener.To(target, duration, t => target.position = start + (endValue - start) * t);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.position.x;
            return Tweener.To(target, duration, t =>
                target.position = new Vector3(start + (endValue - start) * t, target.position.y, target.position.z));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.x;
            return Tweener.To(target, duration, t =>
                target.localPosition = new Vector3(start + (endValue - start) * t, target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            target.DOLocalRotateQuaternion(Quaternion.Euler(endValue), duration);

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion start = target.localRotation;
            return Tweener.To(target, duration, t => target.localRotation = Quaternion.Slerp(start, endValue, t));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float start = target.anchoredPosition.y;
            return Tweener.To(target, duration, t => target.anchoredPosition = new Vector2(target.anchoredPosition.x, start + (endValue - start) * t));
        }

        /// <summary>Stops the target's tweens where they are.</summary>
        public static void DOKill(this Component target) => TweenRunner.Kill(target);
    }
}
