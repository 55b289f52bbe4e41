/*
 * Holds margins that alignment keeps as spacing around an object's edges.
 */
using UnityEngine;

public class HUDBase : MonoBehaviour {
	public float marginLeft;
	public float marginRight;
	public float marginTop;
	public float marginBottom;
}
