// Stand-in for the DOTween tweening library (DG.Tweening): the engine object that runs the tweens.
// On first use it makes a persistent "[DOTween]" object whose Update advances every live tween by
// the frame's (scaled) time; a tween whose target was destroyed is killed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    sealed class DOTweenComponent : MonoBehaviour
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static DOTweenComponent instance;

        internal static void Add(Tweener tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }

        // Runs action on the live tweens of target; returns how many there were.
        internal static int ForTarget(UnityEngine.Object target, System.Action<Tweener> action)
        {
            int count = 0;
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                action(t);
                count++;
            }
            tweens.RemoveAll(t => t.killed);
            return count;
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed || t.paused) continue;
                if (t.target == null)
                {
                    t.killed = true;
                    continue;
                }
                t.Advance(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}
