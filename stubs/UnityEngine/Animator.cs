// Stand-in for Unity's Animator: parameters, speed, playback mode, and animation events sent to
// the scripts on its own GameObject as its clock runs (scaled time x speed).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        List<(float time, string method, object arg)> events = new List<(float, string, object)>();
        float clock;
        bool playback;
        public float speed = 1f;

        public void SetBool(string name, bool value) => bools[name] = value;
        public void StartPlayback() => playback = true;
        public void StopPlayback() => playback = false;

        /// <summary>Host knob: an animation event at that time of the clip.</summary>
        public void AddEvent(float time, string method, object arg = null) => events.Add((time, method, arg));

        internal override void OnCloned()
        {
            bools = new Dictionary<string, bool>(bools);
            events = events.ToList();
        }

        /// <summary>An animator that becomes active starts its clip again.</summary>
        internal void Restart() => clock = 0;

        internal static void TickAll(float dt)
        {
            foreach (var a in Engine.SceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Animator>()).ToList())
                if (a.enabled && !a.playback && !a.destroyed) a.Tick(dt * a.speed);
        }

        void Tick(float dt)
        {
            if (dt <= 0) return;
            float from = clock;
            clock += dt;
            foreach (var e in events.OrderBy(e => e.time).ToList())
                if (e.time >= from && e.time < clock) Fire(e);
        }

        void Fire((float time, string method, object arg) e)
        {
            var receivers = gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled && Engine.Has(m, e.method)).ToList();
            if (receivers.Count == 0) Engine.Report($"AnimationEvent '{e.method}' on {name} has no receiver");
            foreach (var mb in receivers)
                if (e.arg == null) Engine.Send(mb, e.method); else Engine.Send(mb, e.method, e.arg);
        }
    }
}
