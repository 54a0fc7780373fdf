// Stand-in for Unity's AudioSource: nothing is heard; a one-shot sound is logged.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool mute { get; set; }

        public void Play()
        {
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
