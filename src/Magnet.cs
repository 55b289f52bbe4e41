/*
 * Moves a magnet up and down through a small state machine that works with R2D2. GrabR2 lowers the
 * magnet onto the droid, which gets a GrabbedByMagnet message when the magnet arrives. HideMagnet
 * raises the magnet 550 units out of view. Update moves it only in the Grabbing and Hiding states,
 * and it clamps each step to the target height so the equality check can end the move.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {
    public float speed = 100.0f;

    private enum State {
        Waiting, Grabbing, Holding, Hiding, Hidden
    }

    private R2D2 r2d2;
    private float targetHeight;

    private State state = State.Waiting;

    public void Start() {
        r2d2 = FindObjectOfType<R2D2>();
        targetHeight = transform.position.y;

        // With no active droid, the magnet starts 550 units above its placed height and out of
        // play.
        if (r2d2 == null || !r2d2.gameObject.activeSelf)
            transform.position = new Vector3(transform.position.x, transform.position.y + 550, transform.position.z);
    }

    public void Update() {
        switch (state) {
            case State.Grabbing:
                transform.position = new Vector3(transform.position.x, Mathf.Max(transform.position.y - speed * Time.deltaTime, targetHeight), transform.position.z);
                if (transform.position.y == targetHeight) {
                    state = State.Holding;
                    r2d2.SendMessage("GrabbedByMagnet");
                }
                break;
            case State.Hiding:
                transform.position = new Vector3(transform.position.x, Mathf.Min(transform.position.y + speed * Time.deltaTime, targetHeight), transform.position.z);
                if (transform.position.y == targetHeight) {
                    state = State.Hidden;
                }
                break;
        }
    }

    public void GrabR2() {
        state = State.Grabbing;
        // The magnet stops with its bottom 20 units below the droid's top, so the two sprites
        // overlap slightly.
        targetHeight = r2d2.transform.position.y + r2d2.GetComponent<Renderer>().bounds.extents.y + GetComponent<Renderer>().bounds.extents.y - 20f;
    }

    public void HideMagnet() {
        state = State.Hiding;
        targetHeight = transform.position.y + 550;
    }
}
