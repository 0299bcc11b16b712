// Stand-in for the Unity engine: legacy animation as named states that play over time, and curves.
// No pose is computed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        /// <summary>For the host.</summary>
        public AnimationClip(string name, float length, bool loop)
        {
            this.name = name;
            this.length = length;
            this.loop = loop;
        }

        internal float length;
        internal bool loop;
    }

    public sealed class AnimationState : TrackedReference
    {
        internal AnimationClip clip;
        internal float time;
        internal bool playing;

        public float speed { get; set; } = 1f;

        public float normalizedSpeed
        {
            get { return clip.length > 0 ? speed / clip.length : 0; }
            set { speed = value * clip.length; }
        }

        public float normalizedTime
        {
            get { return clip.length > 0 ? time / clip.length : 0; }
            set { time = value * clip.length; }
        }
    }

    public sealed class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly Queue<AnimationState> queued = new Queue<AnimationState>();

        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip { get; set; }

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.clip.name == name); } }

        /// <summary>Host member: a clip the animation can play by name.</summary>
        public void AddClip(AnimationClip animationClip)
        {
            states.Add(new AnimationState { clip = animationClip });
            if (clip == null) clip = animationClip;
        }

        internal void CopyClipsTo(Animation copy)
        {
            foreach (var state in states) copy.AddClip(state.clip);
            copy.clip = clip;
            copy.enabled = enabled;
        }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string name)
        {
            var state = this[name];
            if (state == null) return false;
            foreach (var other in states) other.playing = false;
            queued.Clear();
            state.time = 0;
            state.playing = true;
            return true;
        }

        /// <summary>
        /// Unity's CrossFade blends from the playing clips to the named one over a fade time (0.3
        /// seconds by default), but here it switches at once like Play, stopping the others and
        /// dropping any queued states.
        /// </summary>
        public void CrossFade(string name) { Play(name); }

        public AnimationState CrossFadeQueued(string name)
        {
            var state = this[name];
            if (state == null) return null;
            if (states.Any(s => s.playing)) queued.Enqueue(state);
            else Play(name);
            return state;
        }

        /// <summary>Moves the playing states on; a clip that does not loop stops at its end, then a queued one plays.</summary>
        internal static void Advance(float deltaTime)
        {
            foreach (var animation in Host.SceneComponents<Animation>().Where(a => a.enabled).ToList())
                foreach (var state in animation.states.Where(s => s.playing).ToList())
                {
                    state.time += deltaTime * state.speed;
                    if (state.clip.loop || state.time < state.clip.length) continue;
                    state.time = state.clip.length;
                    state.playing = false;
                    if (animation.queued.Count > 0)
                    {
                        var next = animation.queued.Dequeue();
                        next.time = 0;
                        next.playing = true;
                    }
                }
        }
    }

    /// <summary>Host member: a key of a curve.</summary>
    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        internal float time;
        internal float value;
    }

    public sealed class AnimationCurve
    {
        readonly Keyframe[] keys;

        /// <summary>For the host.</summary>
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        /// <summary>Interpolates between the keys in a straight line, holding the end values outside them.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Unity's curves interpolate through each key's tangents, which these keys do
                    // not store, so values between keys differ from Unity's; with keys (0, 0) and
                    // (1, 0.1), time 0.5 gives 0.05 here.
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }
}
