// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
using System.Collections.Generic;

namespace UnityEngine {
    // A clip without samples: a name and a length. Unity's length is read-only; the setter is for the host.
    public class AudioClip : Object {
        float _length;
        public float length {
            get { return _length; }
            set { _length = value; }
        }
    }

    // Plays nothing: it keeps its settings and its play state. Playing advances `time` each frame
    // (Engine.FrameStep) by the unscaled frame time, as audio ignores Time.timeScale; a clip
    // that does not loop ends at its length.
    public class AudioSource : Behaviour {
        bool playing;

        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public float time;

        static AudioSource() {
            Engine.FrameStep += Step;
        }

        public bool isPlaying { get { return playing; } }

        public void Play() {
            time = 0f;
            playing = clip != null && isActiveAndEnabled;
        }

        public void Stop() {
            playing = false;
            time = 0f;
        }

        static void Step() {
            float dt = Time.unscaledDeltaTime;
            foreach (AudioSource a in Engine.All<AudioSource>()) {
                if (!a.playing || !a.enabled) continue;
                if (a.clip == null) { a.playing = false; a.time = 0f; continue; }
                a.time += dt;
                float len = a.clip.length;
                if (a.time < len) continue;
                if (a.loop && len > 0f) {
                    a.time %= len;
                } else {
                    a.playing = false;
                    a.time = 0f;
                }
            }
        }
    }

    namespace Audio {
        public class AudioMixerSnapshot : Object {
            // The blend to this snapshot's mix is not modelled (nothing is heard).
            public void TransitionTo(float timeToReach) { }
        }

        // Keeps the exposed parameters that are set on it.
        public class AudioMixer : Object {
            readonly Dictionary<string, float> values = new Dictionary<string, float>();

            public bool SetFloat(string name, float value) {
                values[name] = value;
                return true;
            }

            public bool GetFloat(string name, out float value) {
                return values.TryGetValue(name, out value);
            }
        }
    }
}
