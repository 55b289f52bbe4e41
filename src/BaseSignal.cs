/*
 * Sends OnObjectsSlotActivated to every active target, at most once per enable when oneTime is
 * set, and never while active is false.
 */
using UnityEngine;

public class BaseSignal : MonoBehaviour 
{
	public GameObject[] targets;
	public bool oneTime = true;
	public bool active = true;

	bool emitted = false;

	public virtual void OnEnable()
	{
		emitted = false;
	}

	protected void EmitSignal() 
	{
		if ((oneTime && emitted) || !active)
			return;

		foreach (var t in targets)
		{
			if (t.activeSelf)
				t.SendMessage("OnObjectsSlotActivated");
		}

		emitted = true;
	}
}
