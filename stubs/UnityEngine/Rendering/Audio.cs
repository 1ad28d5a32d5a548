// Stand-in for Unity's AudioSource and AudioClip (no Unity on these machines): nothing sounds; a source
// plays from Play until Stop and keeps the last clip given to PlayOneShot.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool playing;
        internal AudioClip lastOneShot;
        internal int oneShots;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }

        public void Play() { if (Playable()) playing = clip != null; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
            else if (Playable())
            {
                lastOneShot = clip;
                oneShots++;
            }
        }

        // Plays the clip on an object of its own at the point; as no clip ends here, the object stays.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            (source.clip, source.volume) = (clip, volume);
            source.Play();
        }

        bool Playable()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }
    }
}
