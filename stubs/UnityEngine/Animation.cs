// Stand-in for UnityEngine animation and effects: Animator (keeps its parameters and current state; no controller graph), clips, AnimationCurve, StateMachineBehaviour, ParticleSystem (play state, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => this.name == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parms = new Dictionary<string, object>();
        readonly Dictionary<int, (string state, float start)> states = new Dictionary<int, (string, float)>();
        // Layer names of the controller; the host or a test adds more when a scene needs them.
        public List<string> layers = new List<string> { "Base Layer" };
        public AnimationClip clip = new AnimationClip();
        public float speed { get; set; } = 1;
        T Get<T>(string name) => parms.TryGetValue(name, out var v) && v is T t ? t : default;
        public bool GetBool(string name) => Get<bool>(name);
        public float GetFloat(string name) => Get<float>(name);
        public int GetInteger(string name) => Get<int>(name);
        public void SetBool(string name, bool value) => parms[name] = value;
        public void SetFloat(string name, float value) => parms[name] = value;
        public void SetInteger(string name, int value) => parms[name] = value;
        public void SetTrigger(string name) => parms[name] = true;
        public void ResetTrigger(string name) => parms[name] = false;
        public void Play(string stateName, int layer = 0) => states[layer < 0 ? 0 : layer] = (stateName, Time.time);
        public int GetLayerIndex(string layerName) => layers.IndexOf(layerName);
        public bool IsInTransition(int layerIndex) => false;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var s = states.TryGetValue(layerIndex, out var v) ? v : (null, 0f);
            return new AnimatorStateInfo { name = s.state, normalizedTime = (Time.time - s.start) * speed / clip.length };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new[] { new AnimatorClipInfo { clip = clip } };
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value, float inTangent = 0, float outTangent = 0) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [System.Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve() { keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        // Cubic Hermite between neighbouring keys, clamped to the end keys outside them.
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    public sealed class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public bool isStopped => !isPlaying;
        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var p in Family(withChildren)) p.playing = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var p in Family(withChildren)) p.playing = false; }
        public void Clear() { } // no particles are simulated, so none to remove
        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
