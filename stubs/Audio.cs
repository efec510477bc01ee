// Stand-in for the engine's audio device: no sound; an AudioSource writes the name of each clip
// it starts to the log and plays for the clip's length in real time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        bool playing;
        float startTime;

        public bool isPlaying
        {
            get { return playing && (loop || Time.realtimeSinceStartup < startTime + clip.length); }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            playing = true;
            startTime = Time.realtimeSinceStartup + delay;
            Debug.Log("♪ " + clip.name);
        }

        public void Pause()
        {
            playing = false;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
