/*
 * Slot that writes its chosen value into the ShootableObject's PointsTier.
 */
using UnityEngine;

[RequireComponent(typeof(ShootableObject))]
public class PointsSlot : BaseSlot
{
    protected override void ApplySlotAction()
    {
        GetComponent<ShootableObject>().PointsTier = GetValue();
    }
}
