// Stand-in for SRF's SRMonoBehaviour: a MonoBehaviour with CachedGameObject.
using UnityEngine;

namespace SRF
{
    public class SRMonoBehaviour : MonoBehaviour
    {
        /// <summary>The GameObject this component is on.</summary>
        public GameObject CachedGameObject
        {
            get { return gameObject; }
        }
    }
}
