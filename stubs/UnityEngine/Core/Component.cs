// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: lookups on the owning object,
// enabled with its messages, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject Owner;
        internal bool Awoken;
        internal bool Started;

        public GameObject gameObject
        {
            get { return Owner; }
        }

        public Transform transform
        {
            get { return Owner.transform; }
        }

        public override string name
        {
            get { return Owner.name; }
            set { Owner.name = value; }
        }

        public string tag
        {
            get { return Owner.tag; }
            set { Owner.tag = value; }
        }

        /// <summary>
        /// Unity's CompareTag checks that value is a defined tag; this stub does not, so an unknown
        /// tag is simply unequal.
        /// </summary>
        public bool CompareTag(string value)
        {
            return Owner.tag == value;
        }

        public T GetComponent<T>()
        {
            return Owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return Owner.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return Owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return Owner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Owner.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName)
        {
            Owner.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            Owner.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Owner.SendMessage(methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Owner.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        /// <summary>True between the OnEnable and the OnDisable that the engine sent.</summary>
        internal bool EnabledState;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && Owner.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Messages.Invoke(this, methodName, null, false);
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(this, c => c == routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, c => c.Routine == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, c => c.MethodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }
    }
}
