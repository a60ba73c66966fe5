// Stand-in for the DOTween tweening library (DG.Tweening): a tween that moves one value of its
// target from where it is when the tween starts to an end value over a duration, with an ease,
// loops and an OnComplete callback. DOTweenComponent advances it each frame.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Tweener
    {
        internal readonly UnityEngine.Object target;
        internal bool paused;
        internal bool killed;
        readonly float duration;
        readonly Action startup;
        readonly Action<float> apply;
        Ease ease = Ease.OutQuad;
        int loops = 1;
        LoopType loopType = LoopType.Restart;
        TweenCallback onComplete;
        bool started;
        float elapsed;

        // startup reads the start value when the tween first runs; apply sets the target at a
        // progress from 0 (start) to 1 (end).
        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            DOTweenComponent.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        // -1 loops forever; Yoyo plays every other loop backwards.
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops == 0 ? 1 : loops;
            this.loopType = loopType;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal void Advance(float deltaTime)
        {
            Start();
            elapsed += deltaTime;
            if (loops != -1 && elapsed >= duration * loops)
            {
                Complete();
                return;
            }
            int loop = duration > 0f ? (int)(elapsed / duration) : 0;
            float t = duration > 0f ? (elapsed - loop * duration) / duration : 1f;
            Apply(loop, t);
        }

        // Jumps to the end of the last loop and calls OnComplete; a tween that loops forever has
        // no end and is only stopped.
        internal void Complete()
        {
            killed = true;
            if (loops == -1) return;
            Start();
            Apply(loops - 1, 1f);
            if (onComplete == null) return;
            try
            {
                onComplete();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        void Start()
        {
            if (started) return;
            started = true;
            startup();
        }

        void Apply(int loop, float t)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            apply(EaseCurves.Evaluate(ease, Mathf.Clamp01(t)));
        }
    }
}
