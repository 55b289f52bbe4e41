/*
 * A generic singleton that is found lazily. Instance caches the first object of type T in the
 * scene. Awake destroys the whole game object of any later copy and calls InternalAwake only on
 * the kept one. A static count of awake copies silences the missing-instance warning while any
 * copy exists.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T instance;
    private static int instanceCounter = 0;
    public static T Instance {
        get {
            if(instance == null) {
                instance = FindObjectOfType<T>();
                if(instance == null && instanceCounter == 0) {
                    Debug.LogWarningFormat("Could not find instance of singleton type: {0}. ", typeof(T).Name);
                }
            }
            return instance;
        }
    }

    public static bool IsAvailable {
        get {
            return instance != null;
        }
    }

    protected void Awake() {
        instanceCounter++;
        if(Instance != null && Instance != this) {
            Destroy(this.gameObject);
        } else {
            InternalAwake();
        }
    }

    protected void OnDestroy() {
        instanceCounter--;
        // Only the cached instance clears the cache, so the next Instance access searches the
        // scene again.
        if(instance == this) {
            InternalOnDestroy();
            instance = null;
        }
    }

    /// <summary>
    /// Called after Awake has done fallback.
    /// </summary>
    public virtual void InternalAwake() {
    
    }

    /// <summary>
    /// Called after instance is destroyed.
    /// </summary>
    protected virtual void InternalOnDestroy() {

    }
}
