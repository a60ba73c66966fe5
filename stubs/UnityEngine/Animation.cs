// Stand-in for Unity's animation types (Animator, ParticleSystem): nothing moves, they keep the
// parameters, the state and the play flag the game sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        // Runtime parameters only; like Unity's, they don't survive Instantiate.
        Dictionary<string, object> parameters;
        string stateName = "";

        Dictionary<string, object> Parameters
        {
            get { return parameters ?? (parameters = new Dictionary<string, object>()); }
        }

        T Get<T>(string name)
        {
            object value;
            return Parameters.TryGetValue(name, out value) && value is T t ? t : default(T);
        }

        /// <summary>The state last started with Play ("" before any).</summary>
        public string currentStateName
        {
            get { return stateName; }
        }

        public void SetTrigger(string name)
        {
            Parameters[name] = true;
        }

        public void ResetTrigger(string name)
        {
            Parameters[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            Parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return Get<bool>(name);
        }

        public void SetInteger(string name, int value)
        {
            Parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            return Get<int>(name);
        }

        public void SetFloat(string name, float value)
        {
            Parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return Get<float>(name);
        }

        public void Play(string stateName)
        {
            this.stateName = stateName;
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
