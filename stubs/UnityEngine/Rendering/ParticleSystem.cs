// Stand-in for Unity's ParticleSystem (no Unity on these machines): no particles; it plays from Play
// until Stop, with its active children unless told otherwise.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;

        public Color startColor { get; set; } = Color.white;
        public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }

        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.playing = true; }
        public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.playing = false; }
        ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
    }
}
