// Stand-in for Unity's animation types (Animator, ParticleSystem): nothing moves, they keep the
// parameters and the play flag the game sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        // Runtime parameters only; like Unity's, they don't survive Instantiate.
        Dictionary<string, object> parameters;

        Dictionary<string, object> Parameters
        {
            get { return parameters ?? (parameters = new Dictionary<string, object>()); }
        }

        public void SetTrigger(string name)
        {
            Parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            Parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            Parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            Parameters[name] = value;
        }

        public void Play(string stateName)
        {
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
