// Stand-in for UnityEngine animation and effects: Animator (keeps its parameters; plays the controller that the object's data
// describes: states, StateMachineBehaviours, transitions, clip events), clips, AnimationCurve, StateMachineBehaviour, ParticleSystem (play state, nothing drawn).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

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

    // A controller as the object's data describes it (the prefab's JSON, "Animator": {"runtimeAnimatorController": {...}}):
    // layers of states, the first the default; each state has its clip's length, whether it loops, the clip's events (a
    // method of the object's scripts with its argument), its StateMachineBehaviours (type and field values) and its
    // transitions; a layer's "any" transitions leave any other state.
    public class RuntimeAnimatorController : Object
    {
        public List<Layer> layers = new List<Layer>();
        public class Layer { public string name; public List<State> states = new List<State>(); public List<Transition> any = new List<Transition>(); }
        public class State
        {
            public string name;
            public float length = 1;
            public bool loop;
            public List<Event> events = new List<Event>();
            public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
            public List<Transition> transitions = new List<Transition>();
        }
        // A clip event, or with a path the clip's key of that child's active state ("true"/"false").
        public class Event { public float time; public string function, parameter, path; }
        // Taken when its trigger is set (and consumed), its int/bool parameter equals the value and, with an exitTime
        // (normalized, < 0 for none), once the state has played that far; the next state is entered after duration seconds.
        public class Transition { public string to, trigger, parameter; public float equals, exitTime = -1, duration; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parms = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimationClip clip = new AnimationClip();
        public float speed { get; set; } = 1;
        T Get<T>(string name) => parms.TryGetValue(name, out var v) && v is T t ? t : default;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetBool(string name, bool value) => parms[name] = value;
        public void SetFloat(string name, float value) => parms[name] = value;
        public void SetInteger(string name, int value) => parms[name] = value;
        public void SetTrigger(string name) => parms[name] = true;
        public void ResetTrigger(string name) => parms[name] = false;
        public int GetLayerIndex(string layerName) => runtimeAnimatorController ? runtimeAnimatorController.layers.FindIndex(l => l.name == layerName) : layerName == "Base Layer" ? 0 : -1;
        public bool IsInTransition(int layerIndex) => Layers() is Dictionary<int, Run> r && r[layerIndex].next != null;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (Layers() is Dictionary<int, Run> r) return Info(r[layerIndex]);
            return new AnimatorStateInfo { normalizedTime = Time.time * speed / clip.length };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) =>
            Layers() is Dictionary<int, Run> r && r[layerIndex].next is RuntimeAnimatorController.State n ? new AnimatorStateInfo { name = n.name } : default;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            new[] { new AnimatorClipInfo { clip = Layers() is Dictionary<int, Run> r ? new AnimationClip { length = r[layerIndex].state.length } : clip } };

        // The controller's run: per layer the state, the seconds played in it, a pending transition, and this Animator's
        // own copies of the states' behaviours (made when first entered, kept as Unity keeps them).
        internal class Run
        {
            public RuntimeAnimatorController.Layer def;
            public RuntimeAnimatorController.State state, next;
            public float time, end;
            public bool entered;
        }
        readonly Dictionary<int, Run> run = new Dictionary<int, Run>();
        readonly Dictionary<RuntimeAnimatorController.State, List<StateMachineBehaviour>> behaviours = new Dictionary<RuntimeAnimatorController.State, List<StateMachineBehaviour>>();

        Dictionary<int, Run> Layers()
        {
            if (!runtimeAnimatorController) return null;
            if (run.Count == 0)
                for (int i = 0; i < runtimeAnimatorController.layers.Count; i++)
                    Enter(run[i] = new Run { def = runtimeAnimatorController.layers[i] }, i, runtimeAnimatorController.layers[i].states[0]);
            return run;
        }
        static AnimatorStateInfo Info(Run r) => new AnimatorStateInfo { name = r.state.name, normalizedTime = r.time / r.state.length };

        List<StateMachineBehaviour> Behaviours(RuntimeAnimatorController.State s)
        {
            if (!behaviours.TryGetValue(s, out var l)) behaviours[s] = l = s.behaviours.ConvertAll(b => Instantiate(b));
            return l;
        }
        void Each(RuntimeAnimatorController.State s, Action<StateMachineBehaviour> call)
        {
            foreach (var b in Behaviours(s))
                try { call(b); } catch (Exception e) { Debug.LogException(e); }
        }
        void Enter(Run r, int layer, RuntimeAnimatorController.State s)
        {
            if (s == null) return;
            if (r.state != null) Each(r.state, b => b.OnStateExit(this, Info(r), layer));
            r.state = s; r.next = null; r.time = 0; r.entered = true;
            Each(s, b => b.OnStateEnter(this, Info(r), layer));
        }

        // One frame of the controller (EngineLoop runs it after the scripts' Update and coroutines, as Unity does).
        internal void Step(float dt)
        {
            var layers = Layers();
            if (layers == null) return;
            foreach (var kv in layers)
            {
                Run r = kv.Value;
                var s = r.state;
                float prev = r.entered ? -1 : r.time;
                r.time += dt * speed;
                r.entered = false;
                if (r.next == null && Taken(r) is RuntimeAnimatorController.Transition t)
                {
                    r.next = r.def.states.Find(x => x.name == t.to);
                    r.end = r.time + t.duration;
                }
                for (float b = s.loop ? (float)Math.Floor(Math.Max(prev, 0) / s.length) * s.length : 0; b <= r.time; b += s.length)
                {
                    foreach (var e in s.events) if (prev < b + e.time && b + e.time <= r.time) Send(e);
                    if (!s.loop) break;
                }
                if (r.next == null) Each(s, x => x.OnStateUpdate(this, Info(r), kv.Key));
                else if (r.time >= r.end) Enter(r, kv.Key, r.next);
            }
        }

        RuntimeAnimatorController.Transition Taken(Run r)
        {
            foreach (var t in r.state.transitions.Concat(r.def.any.Where(x => x.to != r.state.name)))
            {
                if (t.exitTime >= 0 && r.time / r.state.length < t.exitTime) continue;
                if (t.trigger != null && !GetBool(t.trigger)) continue;
                if (t.parameter != null && !(parms.TryGetValue(t.parameter, out var v) && System.Convert.ToSingle(v) == t.equals)) continue;
                if (t.trigger != null) ResetTrigger(t.trigger);
                return t;
            }
            return null;
        }

        // A clip event: the method of that name on the object's scripts (as SendMessage), with the event's argument.
        void Send(RuntimeAnimatorController.Event e)
        {
            if (e.path != null) { transform.Find(e.path).gameObject.SetActive(e.parameter == "true"); return; }
            foreach (var c in GetComponents<MonoBehaviour>())
            {
                var m = EngineLoop.Method(c.GetType(), e.function, 1);
                if (m == null) EngineLoop.Message(c, e.function);
                else
                {
                    var p = m.GetParameters()[0].ParameterType;
                    EngineLoop.Message(c, e.function, p.IsEnum ? Enum.Parse(p, e.parameter) : System.Convert.ChangeType(e.parameter, p, CultureInfo.InvariantCulture));
                }
            }
        }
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
    }

    [System.Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve() { keys = new Keyframe[0]; }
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
        public void Play() { foreach (var p in Family(true)) p.playing = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var p in Family(withChildren)) p.playing = false; }
        public void Clear() { } // no particles are simulated, so none to remove
        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
