/*
 * Computes, once in Awake, a world-space box from this object's renderer, or else the first
 * renderer found among its children, then grows it over every renderer in the child hierarchy.
 * When the object is selected, the box is drawn as a gizmo.
 */
using UnityEngine;

public class HierarchyBounds : MonoBehaviour
{
	/// <summary>
	/// Stays an empty box at the origin when no renderer exists anywhere in the hierarchy.
	/// </summary>
	Bounds totalBounds = new Bounds();

	public Bounds GetTotalBounds()
	{
		return totalBounds;
	}

	public void Awake()
	{
		if (GetComponent<Renderer>())
		{
			totalBounds = GetComponent<Renderer>().bounds;
		}
		else if (GetComponentInChildren<Renderer>() != null)
		{
			totalBounds = GetComponentInChildren<Renderer>().bounds;
		}

		AddChildrenToBounds(transform);
	}

	void AddChildrenToBounds(Transform parent)
	{
		foreach (Transform t in parent)
		{
			if (t.GetComponent<Renderer>())
			{
				totalBounds.Encapsulate(t.GetComponent<Renderer>().bounds.min);
				totalBounds.Encapsulate(t.GetComponent<Renderer>().bounds.max);
			}

			AddChildrenToBounds(t);
		}
	}

	private void OnDrawGizmosSelected()
	{
        Bounds bounds = GetTotalBounds();
        Gizmos.color = Color.white;
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}
}
