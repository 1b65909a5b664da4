// Stand-in for Unity 5's audio (AudioClip, AudioSource): plays no sound, but a playing source
// keeps its time running over its clip's length, as the engine does.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public sealed class AudioClip : Object
    {
        int samples, frequency;

        AudioClip() { }

        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.frequency = frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        float lastTick;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; }
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; } = 500f;
        public bool isPlaying { get; private set; }
        public float time { get; private set; }

        // Like Unity, a disabled or inactive source, or one without a clip, does not play.
        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            isPlaying = true;
            time = 0f;
            lastTick = Time.realtimeSinceStartup;
        }

        public void Stop() { isPlaying = false; time = 0f; }

        // A one-shot leaves the source's clip, time and isPlaying alone; a null clip is ignored.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }

        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() { Stop(); }

        // Audio runs in real time: Time.timeScale does not slow or stop it.
        void Update()
        {
            float now = Time.realtimeSinceStartup, dt = now - lastTick;
            lastTick = now;
            if (!isPlaying) return;
            float length = clip != null ? clip.length : 0f;
            time += dt;
            if (time < length) return;
            if (loop && length > 0f) time %= length; else Stop();
        }
    }
}
