/*
 * Turns screen touches into shots and horizontal camera panning. Every new touch shoots at its
 * position. The first finger down while none is tracked becomes the scroll finger. Its accumulated
 * movement decides whether it pans the camera and whether its release fires AmmoShot. Any other
 * finger fires AmmoShot on release.
 */
using System.Collections.Generic;
using Chick;
using UnityEngine;

[RequireComponent(typeof (Camera))]
public class TouchCamera : MonoBehaviour
{
    private const int MoveLimit = 5;

    public float MoveMultiplier = 1f;
    private bool _skip;

    private Vector2 _touchPosition;
    private Vector2 scrollTouchMove = new Vector2(0, 0);
    private int scrollTouchID = -1;

    private bool _useLast;

    /// <summary>
    /// Stores, per finger id, whether Shoot returned true when that touch began. It is read when
    /// the scroll finger lifts.
    /// </summary>
    private Dictionary<int, bool> TouchHit = new Dictionary<int, bool>();

    private bool Shoot(Vector3 position)
    {
        return Player.Instance.Shoot(position);
    }

    private void HandleTouch(Touch t)
    {
        if (GameController.Instance.Paused) return;

        // Skip discards only the next single touch handled, even when several touches arrive in
        // one frame. Touches ignored while paused do not use it up.
        if (_skip)
        {
            _skip = false;
            return;
        }

        if (scrollTouchID == t.fingerId)
        {
            if (t.phase == TouchPhase.Moved)
            {
                // Movement is summed as absolute values. Moves of (3,1) and then (3,0) give (6,1).
                // Panning starts on the second move and uses only that move's delta.
                scrollTouchMove += new Vector2(Mathf.Abs(t.deltaPosition.x), Mathf.Abs(t.deltaPosition.y));
                if (scrollTouchMove.x > MoveLimit || scrollTouchMove.y > MoveLimit)
                {
                    if (GameController.Instance.IsTutorial && !TutorialController.Instance.CanMove) return;

                    Vector3 pos = transform.position;
                    // The camera moves against the finger. Dragging right by 10 pixels with
                    // multiplier 1 moves it 10 units left.
                    transform.position = new Vector3(pos.x - t.deltaPosition.x*MoveMultiplier, pos.y, pos.z);
                }
            }
            else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                scrollTouchID = -1;

                // A release counts as a shot if the initial shot hit or the finger moved under 5
                // pixels on both axes. A drag that missed fires nothing.
                if (TouchHit[t.fingerId] || (Mathf.Abs(scrollTouchMove.x) < MoveLimit && Mathf.Abs(scrollTouchMove.y) < MoveLimit))
                {
                    Player.Instance.AmmoShot();
                }
            }
        }
        else
        {
            if (t.phase == TouchPhase.Began)
            {
                TouchHit[t.fingerId] = Shoot(t.position);

                if (scrollTouchID == -1)
                {
                    scrollTouchID = t.fingerId;
                    scrollTouchMove = new Vector2(0, 0);
                }
            }
            else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                Player.Instance.AmmoShot();
            }
        }
    }

    public void Skip()
    {
        _skip = true;
    }

    private void Update()
    {
        foreach (Touch t in Input.touches)
        {
            HandleTouch(t);
        }
    }
}
