// Stand-in for the Unity engine: Renderer, MeshRenderer, Material, AudioClip, AudioSource (state only; nothing is drawn or heard).
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public Material material
        {
            get => m_Material;
            set => m_Material = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Material() { }

        public Material(Material source)
        {
            if (source is not null) color = source.color;
        }

        public Color color { get; set; } = Color.white;
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_Mute;
        bool playing, paused;

        public AudioClip clip
        {
            get => m_Clip;
            set => m_Clip = value;
        }

        public float volume
        {
            get => m_Volume;
            set => m_Volume = value < 0f ? 0f : value > 1f ? 1f : value;
        }

        public bool loop
        {
            get => m_Loop;
            set => m_Loop = value;
        }

        public bool mute
        {
            get => m_Mute;
            set => m_Mute = value;
        }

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
