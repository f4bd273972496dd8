// Stand-in for the Unity engine (not Unity itself): scene objects and the components the game's
// scripts use. Positions are world positions; a parent only groups its children.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Only GameObjects can be destroyed here, because a component fails the cast. Unity's
        /// Destroy removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Engine.now + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(child => child.gameObject.Tree()).Prepend(this);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Disabled Behaviours are left out here, whereas Unity's GetComponentsInChildren still
        /// returns disabled components on active objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component =>
            Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled).ToArray();

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
        public static void print(object message) => Engine.Log(message.ToString());
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    }

    /// <summary>Rays meet a collider's axis-aligned box around its object's position.</summary>
    public abstract class Collider : Behaviour
    {
        public Vector3 center;
        internal abstract Vector3 extents { get; }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = .5f, height = 2;
        internal override Vector3 extents => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 extents => size / 2;
    }

    public class MeshRenderer : Behaviour { }
    public class SkinnedMeshRenderer : Behaviour { }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Active().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ViewportPointToRay(Vector3 position)
        {
            float half = MathF.Tan(MathF.PI / 6); // a 60° vertical field of view
            var through = new Vector3((position.x - .5f) * 2 * half * Screen.width / Screen.height, (position.y - .5f) * 2 * half, 1);
            return new Ray(transform.position, transform.rotation * through);
        }
    }

    /// <summary>Walks straight at its destination, with no mesh to path over.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float stoppingDistance;
        const float speed = 3.5f;
        Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;
        public void Stop() => destination = null;
        internal void Move()
        {
            if (destination == null) return;
            Vector3 way = destination.Value - transform.position;
            float distance = way.n.Length(), step = Math.Min(speed * Time.deltaTime, distance - stoppingDistance);
            if (step > 0) transform.position += way * (step / distance);
        }
    }

    public enum PlayMode { StopAll = 4 }
    public class AnimationClip : Object { }
    public class AnimationState { public int layer; }

    /// <summary>A clip plays until it is stopped.</summary>
    public class Animation : Behaviour
    {
        readonly HashSet<string> playing = new HashSet<string>();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// Only StopAll stops other clips here. Unity's other mode, StopSameLayer, stops clips on
        /// the same layer, which this stub does not.
        /// </summary>
        public void Play(string animation, PlayMode mode)
        {
            if (mode == PlayMode.StopAll) playing.Clear();
            playing.Add(animation);
        }
        public void Stop(string name) => playing.Remove(name);
        public bool IsPlaying(string name) => playing.Contains(name);
        /// <summary>
        /// An unknown name gets a new state here, whereas Unity returns null for a clip the
        /// Animation does not hold.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.Log("play " + clip.name);
        public void Stop() => Engine.Log("stop " + clip.name);
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Engine.Log($"play once {clip.name} at volume {volumeScale}");
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Log($"play {clip.name} at {position}");
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Texture : Object { }
    public class GUIStyle { public string name; }
    public class GUISkin { public GUIStyle[] customStyles; }
}
