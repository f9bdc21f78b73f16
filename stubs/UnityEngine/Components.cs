// Stand-in for the Unity engine (not the engine itself): animation, sound, navigation and UI components.
// Nothing is drawn or played; each keeps the state that the game's scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the parameters; the host enters states by calling their StateMachineBehaviour.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;
        public float speed = 3.5f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null) return;
            var toward = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = toward.magnitude <= step ? destination.Value : transform.position + toward * (step / toward.magnitude);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public Graphic placeholder;
    }
}
