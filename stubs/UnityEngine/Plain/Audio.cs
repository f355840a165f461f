// Part of the Unity engine stand-in: audio, plain. Nothing is heard; a source remembers what it was told to play.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        // True from Play or PlayOneShot until Stop (clips have no length here).
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void PlayOneShot(AudioClip clip)
        {
            isPlaying = isPlaying || clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
