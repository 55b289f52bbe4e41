/*
 * Zeroes its local position, then aligns and layers its direct children.
 */
using UnityEngine;

public class HUDGroup:MonoBehaviour
{
	public void Start()
	{
		transform.localPosition = new Vector3 (0, 0, 0);
		HUDContainer.PrepareAllChildren(transform);
	}
}
