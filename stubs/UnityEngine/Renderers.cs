// Stand-in of the Unity engine written for this project: renderers, animation, particles, audio and
// the other scene components, as holders of their values (nothing is drawn, animated or played).
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
        /// <summary>
        /// materials is a plain stored array here, while Unity's getter returns copies of the
        /// materials made for this renderer.
        /// </summary>
        public Material[] materials { get; set; } = new Material[0];
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Vector2 size { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        readonly List<Vector3> m_Positions = new List<Vector3>();

        public int positionCount
        {
            get
            {
                return m_Positions.Count;
            }
            set
            {
                while (m_Positions.Count < value)
                {
                    m_Positions.Add(Vector3.zero);
                }
                m_Positions.RemoveRange(value, m_Positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_Positions[index] = position;
        }
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class StaticBatchingUtility
    {
        /// <summary>
        /// Does nothing here, while Unity combines the children of staticBatchRoot into static
        /// batches.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; private set; } = new AnimationClip[0];

        // A controller as its file in data/ describes it, a state a line: "<clip>: <the bool
        // parameter that plays it, or an integer one and its value, none for its default state>,
        // <seconds>, loop or once, <event time> <function>, ...".
        internal static RuntimeAnimatorController Read(string name, string[] lines)
        {
            List<AnimationClip> clips = new List<AnimationClip>();
            foreach (string line in lines)
            {
                int colon = line.IndexOf(':');
                if (colon < 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] values = line.Substring(colon + 1).Split(',');
                AnimationClip clip = new AnimationClip() { name = line.Substring(0, colon).Trim(), length = float.Parse(values[1], CultureInfo.InvariantCulture) };
                string[] condition = values[0].Trim().Split(' ');
                clip.m_Parameter = Animator.StringToHash(condition[0]);
                if (condition.Length > 1)
                {
                    clip.m_Value = float.Parse(condition[1], CultureInfo.InvariantCulture);
                }
                clip.m_Default = values[0].Trim() == "";
                clip.m_Loop = values[2].Trim() == "loop";
                for (int i = 3; i < values.Length; i++)
                {
                    string[] call = values[i].Trim().Split(' ');
                    clip.AddEvent(new AnimationEvent() { time = float.Parse(call[0], CultureInfo.InvariantCulture), functionName = call[1] });
                }
                clips.Add(clip);
            }
            return new RuntimeAnimatorController() { name = name, animationClips = clips.ToArray() };
        }
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        // The controller's state of this clip: the bool parameter that plays it (or the integer
        // one, at that value, or the default state), looping or not.
        internal int m_Parameter;
        internal float? m_Value;
        internal bool m_Default;
        internal bool m_Loop;

        public float length { get; set; }

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
        }
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
        public int shortNameHash { get; internal set; }
    }

    // Keeps the parameters it is given and the state it is told to play. Each frame it plays the
    // clip of its controller's first state whose bool is set or whose integer has its value, else of
    // its default state (none: idle), from the start when that state changes, looping or holding at
    // the end, at its speed; a clip event whose time is passed calls that method on the object's
    // scripts.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, float> m_Parameters = new Dictionary<int, float>();
        AnimatorStateInfo m_State;
        RuntimeAnimatorController m_Controller;
        AnimationClip m_Clip;
        float m_Time;

        public float speed { get; set; } = 1f;

        public Animator()
        {
            Go();
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        public static int StringToHash(string name)
        {
            // FNV-1a over the name's characters.
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }

        public void SetBool(string name, bool value)
        {
            m_Parameters[StringToHash(name)] = value ? 1f : 0f;
        }

        public void SetInteger(string name, int value)
        {
            m_Parameters[StringToHash(name)] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Parameters[StringToHash(name)] = value;
        }

        public void SetFloat(int id, float value)
        {
            m_Parameters[id] = value;
        }

        public float GetFloat(int id)
        {
            float value;
            m_Parameters.TryGetValue(id, out value);
            return value;
        }

        /// <summary>
        /// The trigger is stored as 1 and stays set until changed, while Unity resets a trigger
        /// once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            m_Parameters[StringToHash(name)] = 1f;
        }

        /// <summary>
        /// Only records the hash and time for GetCurrentAnimatorStateInfo and ignores layer; unlike
        /// Unity, it does not change the clip that EngineUpdate plays.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            m_State.shortNameHash = stateNameHash;
            m_State.normalizedTime = normalizedTime;
        }

        public void StartPlayback()
        {
        }

        /// <summary>
        /// layerIndex is ignored, and normalizedTime stays at what Play last set instead of
        /// advancing as in Unity.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return m_State;
        }

        internal override void EngineUpdate(float deltaTime)
        {
            AnimationClip clip = null;
            foreach (AnimationClip c in m_Controller == null ? new AnimationClip[0] : m_Controller.animationClips)
            {
                if (c.m_Value.HasValue ? GetFloat(c.m_Parameter) == c.m_Value.Value : GetFloat(c.m_Parameter) != 0f)
                {
                    clip = c;
                    break;
                }
                if (clip == null && c.m_Default)
                {
                    clip = c;
                }
            }
            float from = m_Time;
            if (clip != m_Clip)
            {
                m_Clip = clip;
                m_Time = 0f;
                from = -1f;
            }
            if (clip == null)
            {
                return;
            }
            m_Time += deltaTime * speed;
            while (true)
            {
                foreach (AnimationEvent e in clip.events)
                {
                    if (e.time > from && e.time <= m_Time)
                    {
                        gameObject.SendMessage(e.functionName, e.stringParameter);
                    }
                }
                if (!clip.m_Loop || m_Time < clip.length)
                {
                    break;
                }
                m_Time -= clip.length;
                from = -1f;
            }
            m_Time = Mathf.Min(m_Time, clip.length);
        }
    }

    public sealed class Animation : Behaviour
    {
        /// <summary>
        /// Always returns true and plays nothing, while Unity returns false when there is no clip
        /// to play.
        /// </summary>
        public bool Play()
        {
            return true;
        }

        public void Stop()
        {
        }
    }

    public sealed class ParticleSystem : Component
    {
        float m_Duration = 5f;

        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            /// <summary>
            /// No setter here, unlike Unity's MainModule.duration.
            /// </summary>
            public float duration
            {
                get { return m_System.m_Duration; }
            }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public bool isStopped { get; private set; } = true;

        public void Play()
        {
            isStopped = false;
        }

        public void Stop()
        {
            isStopped = true;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        /// <summary>
        /// isPlaying stays true until Stop, even for a non-looping clip, while Unity clears it when
        /// playback ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Sets isPlaying even when the source was never played, while Unity resumes only a paused
        /// source.
        /// </summary>
        public void UnPause()
        {
            isPlaying = true;
        }
    }
}
