/*
 * Pops a chick up from below the screen at the player's horizontal position every 20 seconds,
 * holds it for 2 seconds, then sinks it back, repeating until it is dead. Flash marks that the
 * chick has flashed the player, and EraseMemory later turns that mark into one achievement report.
 */
using UnityEngine;
using System.Collections;

public class BlackChick : ShootableObject
{
    bool _flashed;

    public override void OnEnable()
    {
        base.OnEnable();

        if (Dead)
        {
            return;
        }
        
        // Each enable starts one fresh loop with the flash mark cleared; a dead chick starts none.
        _flashed = false;
        StartCoroutine(ChickInBlackStuff());
    }

    public IEnumerator ChickInBlackStuff()
    {
        while (!Dead)
        {
            yield return new WaitForSeconds(20f);

            animator.enabled = false;

            // x is read once per cycle, so the chick keeps that column for the whole rise and fall
            // even if the player moves.
            float x = Singleton<Chick.Player>.Instance.gameObject.transform.position.x;
            transform.localPosition = new Vector3(x, -1240f, 0);

            // Climbs 200 units per second only while unpaused; the 318 units from -1240 take about
            // 1.6 seconds before the snap to -920.
            while (transform.localPosition.y < -922f)
            {
                if (!Singleton<GameController>.Instance.Paused)
                {
                    transform.localPosition += Vector3.up *Time.deltaTime * 200;
                }

                yield return null;
            }
            transform.localPosition = new Vector3(x, -920f, 0);

            animator.enabled = true;
            animator.Play("black_chick_idle", 0, 0f);

            yield return new WaitForSeconds(2f);

            while (transform.localPosition.y > -1240f)
            {
                if (!Singleton<GameController>.Instance.Paused)
                {
                    transform.localPosition -= Vector3.up *Time.deltaTime * 200; 
                }

                yield return null;
            }
            transform.localPosition = new Vector3(x, -1240f, 0);

        }
    }

    public void EraseMemory()
    {
        if (_flashed)
        {
            Singleton<AchievementsController>.Instance.HandleMIB();
            _flashed = false;
        }
    }

    public void Flash()
    {
        if (GetComponent<SpriteRenderer>().isVisible)
        {
            Singleton<AudioController>.Instance.PlayFlashSound();
            Singleton<GUIBehavior>.Instance.StartCoroutine(Singleton<GUIBehavior>.Instance.FlashMIB());
        }

        _flashed = true;
    }

    public override void Hit()
    {
        StopAllCoroutines();
        // The loop can be stopped while the animator is disabled mid-rise, so it is switched back
        // on before the base hit logic runs.
        animator.enabled = true;

        base.Hit();
    }
}
