// Stand-in for Unity's AudioSource: nothing is heard; what would be heard is logged.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (!mute)
            {
                Debug.Log("Sound: " + oneShot.name);
            }
        }
    }
}
