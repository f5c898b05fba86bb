// Stand-in of the Unity engine written for this project: renderers, animation, particles, audio and
// the other scene components, as holders of their values (nothing is drawn, animated or played).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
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
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; } = new AnimationClip[0];
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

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

    // Keeps the parameters it is given and the state it is told to play.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, float> m_Parameters = new Dictionary<int, float>();
        AnimatorStateInfo m_State;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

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

        public void SetTrigger(string name)
        {
            m_Parameters[StringToHash(name)] = 1f;
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            m_State.shortNameHash = stateNameHash;
            m_State.normalizedTime = normalizedTime;
        }

        public void StartPlayback()
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return m_State;
        }
    }

    public sealed class Animation : Behaviour
    {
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

        public void UnPause()
        {
            isPlaying = true;
        }
    }
}
