/*
 * While invincible, a hit only starts one dodge animation, which OnDodgeEnd ends. Otherwise a roll
 * of 0 to 3 plays the close sound on 2 or 3 and the mid sound otherwise, then the base hit runs.
 * OnIdleEnd picks an idle index from 0 to IdleChance minus 1.
 */
using System;
using UnityEngine;

public class DodgeShootableObject : ShootableObject
{
    protected bool dodging;
    public int IdleChance = 4;

    public override void Hit()
    {
        if (Invincible)
        {
            if (!dodging && animator != null)
            {
                animator.SetBool("dodge", true);
                dodging = true;
            }
            return;
        }
        if (UnityEngine.Random.Range(0, 4) > 1)
            Singleton<AudioController>.Instance.PlayCloseSound();
        else
            Singleton<AudioController>.Instance.PlayMidSound();

        base.Hit();
    }

    public void OnDodgeEnd()
    {
        dodging = false;
        animator.SetBool("dodge", false);
    }

    public void OnIdleEnd()
    {
        animator.SetInteger("idle", UnityEngine.Random.Range(0, IdleChance));
    }
}
