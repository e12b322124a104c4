// Stand-in for UnityEngine audio (AudioSource, AudioClip): holders of what would play; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        float vol = 1;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { } // no sound output
    }
}
