// Stand-in for UnityEngine's audio (engine not available here): sources keep their playing state and clips run
// out after their length; nothing is heard, but each sound that starts unmuted and above volume 0 is named in the log,
// and so is a playing loop that is stopped (it would not end by itself).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        float left;
        bool playing;
        List<float> oneShots = new List<float>();
        float lastTime;
        bool muted;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute
        {
            get { return muted; }
            set { bool was = muted; muted = value; if (was && !value && playing) Heard(clip); }
        }
        public float pitch { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying { get { return playing || oneShots.Count > 0; } }

        public void Play()
        {
            bool again = playing && loop;
            playing = clip != null;
            left = clip != null ? clip.length : 0f;
            lastTime = Time.realtimeSinceStartup;
            if (playing && !again) Heard(clip);
        }

        // A sound that starts, or a playing one unmuted, is named: "sound: <clip>", unless muted or at volume 0.
        void Heard(AudioClip sound, float scale = 1f, string says = "sound: ")
        {
            if (!muted && volume * scale > 0f) PlayerLoop.Write(says + sound.name);
        }

        public void Stop()
        {
            if (playing && loop) Heard(clip, 1f, "sound stops: ");
            playing = false;
            oneShots.Clear();
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            if (!isPlaying) lastTime = Time.realtimeSinceStartup;
            oneShots.Add(clip.length);
            Heard(clip, volumeScale);
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            playing = false;
            oneShots = new List<float>();
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable()
        {
            Stop();
        }

        // Sound runs in real time (not scaled by Time.timeScale), sped up by pitch.
        void Update()
        {
            float now = Time.realtimeSinceStartup, dt = (now - lastTime) * Mathf.Abs(pitch);
            lastTime = now;
            if (playing && !loop)
            {
                left -= dt;
                if (left <= 0f) playing = false;
            }
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                oneShots[i] -= dt;
                if (oneShots[i] <= 0f) oneShots.RemoveAt(i);
            }
        }
    }
}
