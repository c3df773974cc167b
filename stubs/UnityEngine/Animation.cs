// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    // A clip without curves: a name and a length. Unity's length is read-only; the setter is for the host.
    public class AnimationClip : Object {
        float _length;
        public float length {
            get { return _length; }
            set { _length = value; }
        }
    }

    public class AnimationState {
        internal bool playing;

        public AnimationClip clip;
        public string name;
        public float time;
        public float speed = 1f;

        internal AnimationState(AnimationClip clip, string name) {
            this.clip = clip;
            this.name = name;
        }

        public float length { get { return clip != null ? clip.length : 0f; } }

        public float normalizedTime {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal AnimationState Copy() {
            AnimationState s = new AnimationState(clip, name);
            s.playing = playing;
            s.time = time;
            s.speed = speed;
            return s;
        }
    }

    // Plays clips in time only (nothing moves): a state runs from its time at `speed` (Engine.FrameStep,
    // Time.deltaTime * speed) and stops, rewound to 0, at the clip's length (or at 0 when speed is negative).
    public class Animation : Behaviour {
        List<AnimationState> states = new List<AnimationState>();
        AnimationClip _clip;

        static Animation() {
            Engine.FrameStep += Step;
        }

        // The default clip; setting it also gives it a state under its name.
        public AnimationClip clip {
            get { return _clip; }
            set {
                _clip = value;
                if (value != null) StateFor(value.name);
            }
        }

        public AnimationState this[string name] {
            get { return StateFor(name); }
        }

        public bool isPlaying {
            get {
                foreach (AnimationState s in states) if (s.playing) return true;
                return false;
            }
        }

        // Plays the default clip's state from its current time and stops the other states.
        public bool Play() {
            if (_clip == null) return false;
            AnimationState state = StateFor(_clip.name);
            foreach (AnimationState s in states) {
                if (s != state && s.playing) { s.playing = false; s.time = 0f; }
            }
            state.playing = true;
            return true;
        }

        AnimationState StateFor(string name) {
            foreach (AnimationState s in states) if (s.name == name) return s;
            if (_clip != null && _clip.name == name) {
                AnimationState s = new AnimationState(_clip, name);
                states.Add(s);
                return s;
            }
            return null;
        }

        protected internal override void OnCloned(Component original) {
            base.OnCloned(original);
            List<AnimationState> copies = new List<AnimationState>();
            foreach (AnimationState s in ((Animation)original).states) copies.Add(s.Copy());
            states = copies;
        }

        static void Step() {
            float dt = Time.deltaTime;
            foreach (Animation a in Engine.All<Animation>()) {
                if (!a.enabled) continue;
                foreach (AnimationState s in a.states) {
                    if (!s.playing) continue;
                    s.time += dt * s.speed;
                    if ((s.speed >= 0f && s.time >= s.length) || (s.speed < 0f && s.time <= 0f)) {
                        s.playing = false;
                        s.time = 0f;
                    }
                }
            }
        }
    }
}
