// Stand-in for UnityEngine.AnimationCurve and UnityEngine.Keyframe: a cubic Hermite curve through keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        /// <summary>
        /// Unity's Keyframe also has in and out weights and a weighted mode; this one has none, so
        /// every segment uses the plain unweighted Hermite form.
        /// </summary>
        public float outTangent;

        public Keyframe(float time, float value)
            : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // Kept sorted by time, as Unity does.
        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(m_Keys, (p, q) => p.time.CompareTo(q.time));
            }
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0)
            {
                return 0f;
            }
            Keyframe first = m_Keys[0];
            Keyframe last = m_Keys[m_Keys.Length - 1];
            if (time <= first.time)
            {
                return first.value;
            }
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (m_Keys[i].time < time)
            {
                i++;
            }
            Keyframe k0 = m_Keys[i - 1];
            Keyframe k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            // Worked out in double so that, e.g., a straight curve gives back its time exactly.
            double m0 = (double)k0.outTangent * dt;
            double m1 = (double)k1.inTangent * dt;
            if (double.IsInfinity(m0) || double.IsInfinity(m1))
            {
                return k0.value;
            }
            double t = ((double)time - k0.time) / dt;
            double t2 = t * t;
            double t3 = t2 * t;
            return (float)((2.0 * t3 - 3.0 * t2 + 1.0) * k0.value + (t3 - 2.0 * t2 + t) * m0
                + (-2.0 * t3 + 3.0 * t2) * k1.value + (t3 - t2) * m1);
        }
    }
}
