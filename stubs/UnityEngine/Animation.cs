// Stand-in for Unity's Animator (parameters and a current state that only Play changes: no controller
// runs), AnimatorStateInfo, and the legacy Animation with AnimationClip and AnimationEvent (events are
// sent to the GameObject as the clip's time passes them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private const string BaseLayer = "Base Layer.";

        /// <summary>Host-side: the controller's state names; the first is the one it starts in.</summary>
        public List<string> States = new List<string>();

        public float speed = 1f;

        private string _state;
        private Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private Dictionary<string, int> _ints = new Dictionary<string, int>();

        private string CurrentState
        {
            get { return _state ?? (States.Count > 0 ? States[0] : null); }
        }

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return _bools.TryGetValue(name, out value) && value;
        }

        public void SetInteger(string name, int value)
        {
            _ints[name] = value;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        // Only the base layer exists; normalizedTime has no effect. An unknown state changes nothing.
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            string state = FindState(stateNameHash);
            if (state != null)
            {
                _state = state;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(CurrentState);
        }

        public bool HasState(int layerIndex, int stateID)
        {
            return FindState(stateID) != null;
        }

        // The state whose name or full path ("Base Layer." + name) has this hash.
        private string FindState(int hash)
        {
            foreach (string state in States)
            {
                if (StringToHash(state) == hash || StringToHash(BaseLayer + state) == hash)
                {
                    return state;
                }
            }
            return null;
        }

        /// <summary>A stable hash (32-bit FNV-1a over the UTF-16 code units).</summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            return unchecked((int)hash);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string _name;

        internal AnimatorStateInfo(string name)
        {
            _name = name;
        }

        public int fullPathHash
        {
            get { return _name == null ? 0 : Animator.StringToHash("Base Layer." + _name); }
        }

        public bool IsName(string name)
        {
            return _name != null && (name == _name || name == "Base Layer." + _name);
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];

        public void AddEvent(AnimationEvent evt)
        {
            AnimationEvent[] more = new AnimationEvent[events.Length + 1];
            events.CopyTo(more, 0);
            more[events.Length] = evt;
            events = more;
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        private bool _playing;
        private float _time;
        private List<AnimationEvent> _pending = new List<AnimationEvent>();

        public bool isPlaying
        {
            get { return _playing; }
        }

        /// <summary>Starts the clip from 0.</summary>
        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            _playing = true;
            _time = 0f;
            _pending = new List<AnimationEvent>(clip.events);
            _pending.Sort((a, b) => a.time.CompareTo(b.time));
            return true;
        }

        // Time advances; each event whose time has passed is sent once (without its intParameter);
        // playing stops after the clip's length.
        private void Update()
        {
            if (!_playing)
            {
                return;
            }
            _time += Time.deltaTime;
            // A receiver may restart or stop the clip, so the fields are read afresh each time.
            while (_playing && _pending.Count > 0 && _pending[0].time <= _time)
            {
                AnimationEvent evt = _pending[0];
                _pending.RemoveAt(0);
                gameObject.SendMessage(evt.functionName);
            }
            if (_playing && _time >= clip.length)
            {
                _playing = false;
            }
        }
    }
}
