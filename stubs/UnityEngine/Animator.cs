// Stand-in for Unity's Animator: holds parameters; a clip started by Play/SetTrigger ends after its length and then
// sends its animation events (SendMessage by name) to its GameObject. Clips come from Animator.Clips or SetClip. A default state (SetDefault) plays by itself and loops.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClipInfo
    {
        public float length;
        public string[] events;
        public AnimationClipInfo(float length, params string[] events) { this.length = length; this.events = events ?? new string[0]; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) => stateName == name;
    }

    public class Animator : Behaviour
    {
        /// <summary>Clips known to every Animator, by state or trigger name.</summary>
        public static Dictionary<string, AnimationClipInfo> Clips = new Dictionary<string, AnimationClipInfo>();

        readonly Dictionary<string, AnimationClipInfo> ownClips = new Dictionary<string, AnimationClipInfo>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string current;
        AnimationClipInfo currentClip;
        float elapsed;
        bool eventsSent;

        RuntimeAnimatorController controller;
        /// <summary>Setting a controller enters its default state: the clip known by the controller's name (its path).</summary>
        public RuntimeAnimatorController runtimeAnimatorController { get => controller; set { controller = value; if (value != null) Begin(value.name, 0f); } }
        public float speed { get; set; } = 1f;
        public string CurrentClip => current;

        public void SetClip(string name, float length, params string[] events) => ownClips[name] = new AnimationClipInfo(length, events);
        /// <summary>The controller's default state: plays by itself and loops (e.g. a walk cycle sending its events).</summary>
        public void SetDefault(string name, float length, params string[] events) { SetClip(name, length, events); defaultState = name; }
        string defaultState;

        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) => Begin(stateName, normalizedTime);
        public void SetTrigger(string name) { parameters[name] = true; Begin(name, 0f); }
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo
        {
            stateName = current,
            length = currentClip?.length ?? 0f,
            normalizedTime = currentClip == null || currentClip.length <= 0 ? 1f : elapsed / currentClip.length,
        };

        void Begin(string name, float normalizedTime)
        {
            if (!ownClips.TryGetValue(name, out var clip) && !Clips.TryGetValue(name, out clip)) return;
            if (Engine.Verbose) Engine.Record($"Animator {gameObject.name}: {name}");
            current = name;
            currentClip = clip;
            elapsed = clip.length * normalizedTime;
            eventsSent = false;
        }

        internal void Tick(float dt)
        {
            if (currentClip == null && defaultState != null) Begin(defaultState, 0f);
            if (currentClip == null || eventsSent || !enabled || destroyed || !gameObject.activeInHierarchy) return;
            elapsed += dt * speed;
            if (elapsed < currentClip.length) return;
            eventsSent = true;
            foreach (var e in currentClip.events)
            {
                if (destroyed || gameObject.destroyed) return;
                gameObject.SendMessage(e);
            }
            if (defaultState != null) Begin(defaultState, 0f);
        }
    }
}
