/*
 * Sets the component's enabled state to actionEnable once the slot value reaches actionThreshold;
 * lower values change nothing.
 */
using UnityEngine;

public class ComponentSlot : BaseSlot
{
    public Behaviour component;
    public bool actionEnable;
    public int actionThreshold = 1;

    protected override void ApplySlotAction()
    {
        if (GetValue() >= actionThreshold)
            component.enabled = actionEnable;
    }
}
