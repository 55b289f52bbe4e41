/*
 * Counts the OnObjectsSlotActivated messages it receives, resets to zero on Start, and lets
 * subclasses react to each new count.
 */
using UnityEngine;

public abstract class BaseSlot : MonoBehaviour 
{
	[SerializeField]	
	private int value;

	public virtual void Start()
	{
		value = 0;
		ApplySlotAction();
	}

	public void OnObjectsSlotActivated()
	{
		value++;
		ApplySlotAction();
	}

	public int GetValue()
	{
		return value;
	}

	protected abstract void ApplySlotAction();
}
