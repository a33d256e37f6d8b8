// Stands in for DOTween's shortcut extensions (DG.Tweening): the DO* methods the game calls on Transform and SpriteRenderer.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            return DOTween.Add(new Tweener(target, duration, startup));
        }

        static float Lerp(float from, float to, float e)
        {
            return from + (to - from) * e;
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                Vector3 from = t.localScale;
                return e => t.localScale = new Vector3(Lerp(from.x, endValue, e), Lerp(from.y, endValue, e), Lerp(from.z, endValue, e));
            });
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                float from = t.localScale.x;
                return e =>
                {
                    Vector3 s = t.localScale;
                    t.localScale = new Vector3(Lerp(from, endValue, e), s.y, s.z);
                };
            });
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                float from = t.localScale.y;
                return e =>
                {
                    Vector3 s = t.localScale;
                    t.localScale = new Vector3(s.x, Lerp(from, endValue, e), s.z);
                };
            });
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                float from = t.localPosition.y;
                return e =>
                {
                    Vector3 p = t.localPosition;
                    t.localPosition = new Vector3(p.x, Lerp(from, endValue, e), p.z);
                };
            });
        }

        /// <summary>
        /// Fast: to the world euler angles endValue, each axis the short way round. LocalAxisAdd:
        /// by endValue degrees about the object's own axes, added to where it started.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(t, duration, () =>
            {
                Quaternion from = t.rotation;
                if (mode == RotateMode.LocalAxisAdd)
                {
                    return e => t.rotation = from * Quaternion.Euler(endValue * e);
                }
                Vector3 a = from.eulerAngles;
                Vector3 d = new Vector3(ShortAngle(a.x, endValue.x), ShortAngle(a.y, endValue.y), ShortAngle(a.z, endValue.z));
                return e => t.rotation = Quaternion.Euler(a + d * e);
            });
        }

        static float ShortAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }

        public static Tweener DOFade(this SpriteRenderer sr, float endValue, float duration)
        {
            return Make(sr, duration, () =>
            {
                float from = sr.color.a;
                return e =>
                {
                    Color c = sr.color;
                    sr.color = new Color(c.r, c.g, c.b, Lerp(from, endValue, e));
                };
            });
        }
    }
}
