using UnityEngine;

[RequireComponent(typeof(ShootableObject))]
public class PointsSlot : BaseSlot
{
    protected override void ApplySlotAction()
    {
        var shootable = GetComponent<ShootableObject>();
        // Sets the target's points tier from this slot's value.
        shootable.PointsTier = GetValue();
    }
}
