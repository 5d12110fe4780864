// Part of the stand-in for the Unity engine: the old shortcut properties to common components.
namespace UnityEngine
{
    public partial class Component
    {
        public Collider collider { get { return go.GetComponent<Collider>(); } }
        public Animation animation { get { return go.GetComponent<Animation>(); } }
        public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
        public ParticleSystem particleSystem { get { return go.GetComponent<ParticleSystem>(); } }
    }

    public sealed partial class GameObject
    {
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }
}
