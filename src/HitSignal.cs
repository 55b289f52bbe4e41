/*
 * Emits the base signal on each Hit unless the sibling ShootableObject is invincible.
 */
using UnityEngine;

[RequireComponent(typeof(ShootableObject))]
public class HitSignal : BaseSignal
{
    private ShootableObject shootObject;

	public override void OnEnable()
	{
		base.OnEnable();
		shootObject = GetComponent<ShootableObject>();
	}

	public void Hit()
    {
        if (!shootObject.Invincible)
            EmitSignal();
	}
}
