// Stand-in for Unity's AudioSource and AudioClip: the source keeps its settings and whether it plays;
// nothing is heard and no playing time runs.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        public bool loop;

        private bool _playing;

        public bool isPlaying
        {
            get { return _playing; }
        }

        public void Play()
        {
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
        }

        // A one-shot neither starts nor stops the source's own clip.
        public void PlayOneShot(AudioClip clip)
        {
        }

        // As in Unity, a disabled source stops.
        private void OnDisable()
        {
            _playing = false;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }
}
