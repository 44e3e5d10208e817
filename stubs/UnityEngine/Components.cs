// Stand-in for the Unity engine: Renderer, MeshRenderer, Material, AudioClip, AudioSource (state only; nothing is drawn or heard).
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        bool playing, paused;

        public AudioClip clip
        {
            get => m_Clip;
            set => m_Clip = value;
        }

        /// <summary>
        /// No time passes, so a played clip stays playing until stopped or paused; Unity stops it
        /// at the clip's end unless looping.
        /// </summary>
        public bool isPlaying => playing && m_Clip is not null && !m_Clip.destroyed && enabled && gameObject.activeInHierarchy;

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Pause()
        {
            if (!playing) return;
            playing = false;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = paused = false;
        }
    }
}
