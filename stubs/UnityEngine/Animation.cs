// Stand-in for UnityEngine's legacy Animation (engine not available here): placeholder clips with a name, a length and
// events; states advance in time, wrap or stop, and fire their events by SendMessage. Nothing is posed or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Default and PingPong wrap modes are not here.
    /// </summary>
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        ClampForever = 8
    }

    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1
    }

    public class AnimationClip : Object
    {
        readonly float mLength;
        internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

        /// <summary>
        /// Unity's AnimationClip has no constructor taking a length; its length follows from its
        /// curves, while here it is simply the number given.
        /// </summary>
        public AnimationClip(string name, float length)
        {
            this.name = name;
            mLength = length;
        }

        public float length { get { return mLength; } }

        public void AddEvent(float time, string functionName)
        {
            events.Add(new KeyValuePair<float, string>(time, functionName));
        }
    }

    public class AnimationState
    {
        internal bool fromStart = true;
        internal List<Transform> mixingTransforms = new List<Transform>();

        internal AnimationState(AnimationClip clip, string name, WrapMode wrapMode)
        {
            this.clip = clip;
            this.name = name;
            this.wrapMode = wrapMode;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; private set; }
        public bool enabled { get; internal set; }
        public float length { get { return clip.length; } }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }

        float mTime;
        public float time
        {
            get { return mTime; }
            set { mTime = value; fromStart = value <= 0f; }
        }

        public void AddMixingTransform(Transform mix)
        {
            mixingTransforms.Add(mix);
        }

        internal AnimationState Copy()
        {
            var copy = (AnimationState)MemberwiseClone();
            copy.mixingTransforms = new List<Transform>(mixingTransforms);
            return copy;
        }

        internal void Rewind()
        {
            enabled = false;
            time = 0f;
        }

        // Moves time on by dt; returns the events passed, in order. Once ends (off, rewound), ClampForever holds, Loop wraps.
        internal List<string> Advance(float dt)
        {
            var fired = new List<string>();
            float len = clip.length, from = mTime, to = mTime + dt * speed;
            while (true)
            {
                float end = wrapMode == WrapMode.Loop && len > 0f ? Math.Min(to, len) : to;
                foreach (var e in clip.events)
                {
                    if ((e.Key > from || (fromStart && e.Key >= from)) && e.Key <= end) fired.Add(e.Value);
                }
                fromStart = false;
                if (wrapMode != WrapMode.Loop || len <= 0f || to < len) break;
                to -= len;
                from = 0f;
                fromStart = true;
            }
            mTime = to;
            if (to >= len && wrapMode == WrapMode.Once) Rewind();
            else if (to >= len && wrapMode == WrapMode.ClampForever) mTime = len;
            else if (to < 0f) mTime = 0f;
            return fired;
        }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        WrapMode mWrapMode = WrapMode.Once;

        public bool playAutomatically { get; set; } = true;

        public WrapMode wrapMode
        {
            get { return mWrapMode; }
            set
            {
                mWrapMode = value;
                foreach (AnimationState s in states) s.wrapMode = value;
            }
        }

        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState(clip, newName, mWrapMode));
        }

        // With no name: the first clip added (the default clip).
        public bool Play()
        {
            return states.Count > 0 && Play(states[0].name);
        }

        // Stops the others on the same layer; a state already playing goes on from where it is.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState s in states)
            {
                if (s != state && s.layer == state.layer && s.enabled) s.Rewind();
            }
            state.enabled = true;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// The fadeLength is ignored and the state starts at once at full weight, where Unity
        /// blends it in and the others on its layer out over that many seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in states) s.Rewind();
        }

        public void Stop(string name)
        {
            AnimationState state = this[name];
            if (state != null) state.Rewind();
        }

        // Layers keep no separate clocks here, so there is nothing to line up.
        public void SyncLayer(int layer)
        {
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            states = states.ConvertAll(s => s.Copy());
        }

        // As the engine does when the component comes to life or is enabled again.
        void OnEnable()
        {
            if (playAutomatically) Play();
        }

        void Update()
        {
            foreach (AnimationState s in states.ToArray())
            {
                if (!s.enabled) continue;
                foreach (string method in s.Advance(Time.deltaTime))
                {
                    SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
