// Stand-in for the engine's animator, sprites, particles and audio: state only, nothing is drawn or heard.
namespace UnityEngine
{
    /// <summary>
    /// Every state lasts one second: normalizedTime grows by deltaTime * speed each frame.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        internal string state = "";
        internal float normalizedTime;

        public void Play(string stateName)
        {
            if (state != stateName)
            {
                state = stateName;
                normalizedTime = 0;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.name = state;
            info.normalizedTime = normalizedTime;
            return info;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime;

        public bool IsName(string name)
        {
            return this.name == name;
        }
    }

    // A blank placeholder for art.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
