using UnityEngine;

public class LightRotator : MonoBehaviour
{
	public float Speed = 2;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Rotation is applied per frame, not per second, so the speed depends on the frame rate.
		transform.Rotate(Vector3.forward * -Speed);
	}
}
