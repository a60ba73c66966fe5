// Stand-in for the DOTween tweening library (DG.Tweening): the shortcut extension methods the game
// calls on transforms (moves, scale, rotate, jump, path, shake) and DOKill/DOPause/DOPlay on any
// component. Each tween reads its start value when it first runs, as DOTween does.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.position,
                t => target.position = Snap(Lerp(start, endValue, t), snapping));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.position.x, t =>
            {
                Vector3 p = target.position;
                p.x = Snap(Lerp(start, endValue, t), snapping);
                target.position = p;
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.position.y, t =>
            {
                Vector3 p = target.position;
                p.y = Snap(Lerp(start, endValue, t), snapping);
                target.position = p;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition,
                t => target.localPosition = Snap(Lerp(start, endValue, t), snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.localPosition.x, t =>
            {
                Vector3 p = target.localPosition;
                p.x = Snap(Lerp(start, endValue, t), snapping);
                target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.localPosition.y, t =>
            {
                Vector3 p = target.localPosition;
                p.y = Snap(Lerp(start, endValue, t), snapping);
                target.localPosition = p;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localScale,
                t => target.localScale = Lerp(start, endValue, t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = Vector3.zero;
            Vector3 end = endValue;
            return new Tweener(target, duration, () =>
            {
                start = target.eulerAngles;
                end = EndAngles(start, endValue, mode);
            }, t => target.eulerAngles = Lerp(start, end, t));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = Vector3.zero;
            Vector3 end = endValue;
            return new Tweener(target, duration, () =>
            {
                start = target.localEulerAngles;
                end = EndAngles(start, endValue, mode);
            }, t => target.localEulerAngles = Lerp(start, end, t));
        }

        // Jumps numJumps times, each a parabola jumpPower high over the straight line to endValue.
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            // DOTween's DOJump returns a Sequence, while this stub gives back a single Tweener
            // that moves the target along one parabola per jump.
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.position,
                t => target.position = Snap(JumpPoint(start, endValue, jumpPower, numJumps, t), snapping));
        }

        /// <summary>
        /// Returns a Tweener here too, while DOTween's DOLocalJump returns a Sequence.
        /// </summary>
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition,
                t => target.localPosition = Snap(JumpPoint(start, endValue, jumpPower, numJumps, t), snapping));
        }

        // Moves at an even speed from the current position through the points, in straight lines
        // or along a Catmull-Rom curve made of resolution pieces between two points.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            TweenPath line = null;
            return new Tweener(target, duration, () => line = new TweenPath(target.position, path, pathType, resolution),
                t => target.position = line.PointAt(t));
        }

        // Shakes in random directions, each about opposite the last (within randomness degrees),
        // vibrato times a second with the strength fading out, and ends where it started.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            Vector3 start = Vector3.zero;
            Vector3[] offsets = null;
            return new Tweener(target, duration, () =>
            {
                start = target.position;
                offsets = ShakeOffsets(duration, strength, vibrato, randomness);
            }, t =>
            {
                float s = t * (offsets.Length - 1);
                int i = Mathf.Clamp((int)s, 0, offsets.Length - 2);
                target.position = Snap(start + Lerp(offsets[i], offsets[i + 1], s - i), snapping);
            });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenComponent.ForTarget(target, t =>
            {
                if (complete) t.Complete();
                else t.killed = true;
            });
        }

        public static int DOPause(this Component target)
        {
            return DOTweenComponent.ForTarget(target, t => t.paused = true);
        }

        public static int DOPlay(this Component target)
        {
            return DOTweenComponent.ForTarget(target, t => t.paused = false);
        }

        static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? Mathf.Round(v) : v;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        static Vector3 EndAngles(Vector3 start, Vector3 end, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360) return end;
            return new Vector3(start.x + Mathf.DeltaAngle(start.x, end.x), start.y + Mathf.DeltaAngle(start.y, end.y),
                start.z + Mathf.DeltaAngle(start.z, end.z));
        }

        static Vector3 JumpPoint(Vector3 start, Vector3 end, float jumpPower, int numJumps, float t)
        {
            Vector3 p = Lerp(start, end, t);
            float f = t * Math.Max(numJumps, 1);
            f -= (int)f;
            p.y += jumpPower * 4f * f * (1f - f);
            return p;
        }

        static Vector3[] ShakeOffsets(float duration, float strength, int vibrato, float randomness)
        {
            int count = Math.Max(2, Mathf.RoundToInt(vibrato * duration));
            Vector3[] offsets = new Vector3[count + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < count; i++)
            {
                float size = strength * (1f - (float)(i - 1) / count);
                double a = angle * Math.PI / 180.0;
                offsets[i] = new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0f) * size;
                angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
            }
            return offsets;
        }
    }
}
