/*
 * Moves the object back and forth along x between two local positions and waits one second at each
 * end. The motion runs until the object is shot and halts while the game is paused.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class CameraMan : MonoBehaviour 
{
	Vector3 position;

	bool _goLeft;
	Vector3 _left = new Vector3(160, -901f, 0);
	Vector3 _right = new Vector3(7455, -901f, 0);
	float _baseSpeed = 1000f;

	public void OnEnable()
	{
		// An object that is already dead does not start moving again when it is re-enabled.
		if (!GetComponent<ShootableObject>().Dead)
			StartCoroutine(MoveCamera());
	}

	public IEnumerator MoveCamera()
	{
		while (true)
		{
			if(!Singleton<GameController>.Instance.Paused)
				if (_goLeft)
				{
					// The speed is 1000 × |sin(Time.time)| units per second, so it swings between
					// 0 and 1000 instead of staying constant.
					transform.position -= Vector3.right * Time.deltaTime * _baseSpeed * Mathf.Abs(Mathf.Sin(Time.time));
					if (transform.localPosition.x <= _left.x)
					{
						// Snapping to the end point removes any overshoot before the direction
						// flips.
						transform.localPosition = _left;
						yield return new WaitForSeconds(1f);
						_goLeft = false;
					}
				}
				else
				{
					transform.position += Vector3.right * Time.deltaTime * _baseSpeed * Mathf.Abs(Mathf.Sin(Time.time));
					if (transform.localPosition.x >= _right.x)
					{
						transform.localPosition = _right;
						yield return new WaitForSeconds(1f);
						_goLeft = true;
					}
				}

			yield return null;
		}
	}

	public void OnCameraShot()
	{
		StopAllCoroutines();
	}
}
