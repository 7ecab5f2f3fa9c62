// Stand-in for the game engine (UnityEngine), not the engine: it plays, shows and renders nothing, but
// keeps the state that a speaker or a screen would show so that the start can print it.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    // Playing lasts for the clip's length, on the game's clock.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        float end = -1;
        public bool isPlaying => Time.time < end;
        public void Play() => end = Time.time + (clip?.length ?? float.PositiveInfinity);
        public void Stop() => end = -1;
    }

    public class ParticleSystem : Component
    {
        public float startSpeed = 5;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }
}
