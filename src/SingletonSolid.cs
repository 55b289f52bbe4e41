/*
 * A singleton whose kept instance survives scene loads.
 */
using UnityEngine;

public class SingletonSolid<T> : Singleton<T> where T : MonoBehaviour {
    public override void InternalAwake() {
        DontDestroyOnLoad(Instance.gameObject);
    }
}
