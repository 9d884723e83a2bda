// Small working replacement for DOTween: linear tweens of positions, scales and colours, advanced once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        public TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        internal Func<Action<float>> setup;
        internal Action<float> apply;
        internal bool killed;

        public void Kill()
        {
            killed = true;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            var tween = new Tweener { target = target, duration = duration, setup = setup };
            instance.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.killed || tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                if (tween.apply == null)
                {
                    tween.apply = tween.setup();
                }
                tween.elapsed += Time.deltaTime;
                // This stub eases linearly, while DOTween's default ease is OutQuad. Intermediate
                // values therefore differ from the real library, but the end value is the same.
                tween.apply(tween.duration > 0 ? Mathf.Clamp01(tween.elapsed / tween.duration) : 1);
                if (tween.elapsed >= tween.duration)
                {
                    tweens.Remove(tween);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform t, float duration, bool local, int axis, Vector3 end)
        {
            return TweenRunner.Add(t, duration, () =>
            {
                var start = local ? t.localPosition : t.position;
                return k =>
                {
                    var p = local ? t.localPosition : t.position;
                    var v = Vector3.LerpUnclamped(start, end, k);
                    p = axis == 0 ? new Vector3(v.x, p.y, p.z) : axis == 1 ? new Vector3(p.x, v.y, p.z) : axis == 2 ? new Vector3(p.x, p.y, v.z) : v;
                    if (local)
                    {
                        t.localPosition = p;
                    }
                    else
                    {
                        t.position = p;
                    }
                };
            });
        }

        /// <summary>
        /// The snapping argument is ignored here and in the other move shortcuts. DOTween rounds
        /// the tweened values to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, true, 3, endValue);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, true, 0, new Vector3(endValue, 0, 0));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, true, 1, new Vector3(0, endValue, 0));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, false, 1, new Vector3(0, endValue, 0));
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, false, 2, new Vector3(0, 0, endValue));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Add(target, duration, () =>
            {
                var start = target.localScale;
                return k => target.localScale = Vector3.LerpUnclamped(start, endValue, k);
            });
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOColor(target, endValue, "_Color", duration);
        }

        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            return TweenRunner.Add(target, duration, () =>
            {
                var start = target.GetColor(property);
                return k => target.SetColor(property, Color.Lerp(start, endValue, k));
            });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return TweenRunner.Add(target, duration, () =>
            {
                var start = target.color;
                return k => target.color = Color.Lerp(start, endValue, k);
            });
        }
    }
}
