// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
namespace UnityEngine {
    // A particle system without particles: it keeps its settings and its play state. Playing advances
    // its time each frame (Engine.FrameStep); a system that does not loop stops by itself after `duration`.
    public class ParticleSystem : Component {
        bool playing;
        bool paused;

        public bool loop = true;
        public Color startColor = Color.white;
        public float time;

        float _duration = 5f;
        // Read-only in Unity (set in the editor); the setter is for the host.
        public float duration {
            get { return _duration; }
            set { _duration = value; }
        }

        static ParticleSystem() {
            Engine.FrameStep += Step;
        }

        public bool isPlaying { get { return playing; } }

        // Play and Stop act on the children too, like Unity's defaults.
        public void Play() {
            foreach (ParticleSystem ps in Targets(true)) ps.PlaySelf();
        }

        public void Stop() {
            foreach (ParticleSystem ps in Targets(true)) { ps.playing = false; ps.paused = false; }
        }

        // Puts the system (and its children) at `t` seconds after its start or its current time, paused there.
        public void Simulate(float t, bool withChildren, bool restart) {
            foreach (ParticleSystem ps in Targets(withChildren)) {
                if (restart) ps.time = 0f;
                ps.playing = false;
                ps.paused = true;
                ps.Advance(t);
            }
        }

        void PlaySelf() {
            if (playing) return;
            if (!paused) time = 0f;
            paused = false;
            playing = true;
        }

        ParticleSystem[] Targets(bool withChildren) {
            if (!withChildren) return new ParticleSystem[] { this };
            return GetComponentsInChildren<ParticleSystem>(true);
        }

        // Moves the time on; a system that does not loop ends at its duration.
        void Advance(float dt) {
            time += dt;
            if (time < _duration) return;
            if (loop) {
                time = _duration > 0f ? time % _duration : 0f;
            } else {
                time = _duration;
                playing = false;
                paused = false;
            }
        }

        static void Step() {
            float dt = Time.deltaTime;
            foreach (ParticleSystem ps in Engine.All<ParticleSystem>()) {
                if (ps.playing) ps.Advance(dt);
            }
        }
    }
}
