/*
 * A pooled spawn. When it dies, it waits for the end of the frame and then sends OnSpawnDie to its
 * parent spawner so the spawner can reset it.
 */
using UnityEngine;
using System.Collections;

public class SpawnInstance : MonoBehaviour {
    [SerializeField]
    protected HitObjectEnum _type;
    [SerializeField]
    protected bool _dead = false;

    public virtual void Die() {
        StartCoroutine(WaitToDeactivate());
    }

    public virtual IEnumerator WaitToDeactivate() {
        yield return new WaitForEndOfFrame();
        transform.parent.SendMessage("OnSpawnDie", gameObject);
    }
}
