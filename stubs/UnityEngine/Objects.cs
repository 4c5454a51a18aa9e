// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, coroutine yields and the inspector attributes. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Object identity and lifetime for the engine loop: a GameObject and its components compare
    /// equal to null once removed at the end of their frame. Adding a component to a live object,
    /// or activating an object, wakes it through Engine.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>True once the object has left the scene at the end of the frame it was destroyed in.</summary>
        internal virtual bool gone => false;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.gone;

        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object p, Object q) =>
            IsNull(p) || IsNull(q) ? IsNull(p) && IsNull(q) : ReferenceEquals(p, q);
        public static bool operator !=(Object p, Object q) => !(p == q);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        /// <summary>
        /// Anything other than a GameObject throws InvalidCastException here, unlike Unity, which
        /// also clones a component together with its GameObject.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Copy((GameObject)original);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        /// <summary>
        /// Only a GameObject is scheduled; a component passed in is ignored, unlike Unity, which
        /// removes that component.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj is GameObject go && go)
            {
                Engine.Destroy(go, t);
            }
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool inScene;
        internal bool removed;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            components.Add(new Transform { gameObject = this });
            if (inScene)
            {
                Engine.scene.Add(this);
            }
        }

        internal override bool gone => removed;
        internal bool live => inScene && activeSelf && !removed;

        public Transform transform => (Transform)components[0];

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            if (live)
            {
                Engine.Wake(c);
            }
            return c;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            if (!inScene || removed)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (value)
                {
                    Engine.Wake(c);
                    Engine.StartOnce(c);
                }
                else
                {
                    Engine.Send(c, "OnDisable");
                }
            }
            if (!value)
            {
                Engine.routines.RemoveAll(r => r.owner.gameObject == this);
            }
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.scene.Find(o => o.live && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal override bool gone => gameObject.gone;

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, body = routine };
            if (Engine.Advance(r))
            {
                Engine.routines.Add(r);
            }
            return new Coroutine();
        }

        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.body == routine);
    }

    public sealed class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Transform parent;
        internal Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        /// <summary>Turns by angle degrees about axis, in the object's own space.</summary>
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
