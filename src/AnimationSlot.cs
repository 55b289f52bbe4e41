/*
 * Serializable data that maps a slot value to a set of Animator bool parameters. When the slot
 * action applies, AnimationSlot reads its current value, finds the first scenario with that value
 * and sets each listed bool on the sibling Animator.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationSlotParam
{
    public string name;
    public bool value;
}

[Serializable]
public class AnimationSlotScenario
{
    public int slotValue;
    public AnimationSlotParam[] actions;
}

/// <summary>
/// Слот, анимирующий объект
/// </summary>
[RequireComponent(typeof(Animator))]
public class AnimationSlot : BaseSlot
{
    public AnimationSlotScenario[] scenarios;

    protected override void ApplySlotAction()
    {
        var val = GetValue();
        var animator = GetComponent<Animator>();

        // Only the first scenario matching the value is applied; with no match the Animator is
        // left unchanged.
        foreach (var scenario in scenarios)
        {
            if (scenario.slotValue == val)
            {
                foreach (var act in scenario.actions)
                {
                    animator.SetBool(act.name, act.value);
                }
                break;
            }
        }
    }
}
