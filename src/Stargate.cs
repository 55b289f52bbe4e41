/*
 * Runs a memory puzzle on lights 0 to 3. A looping coroutine plays the first N+1 lights in order
 * while they are invincible. Then it waits for the player to shoot them in the same order through
 * CheckMyNumber. Each completed round lengthens the sequence, adds 0.75 seconds to the input
 * window and fades the water. After the fourth round the lights vanish and the gate chicken
 * appears; if the chicken is already dead, the puzzle is skipped and the lights stay invincible.
 */
using UnityEngine;
using System.Collections;

public class Stargate : MonoBehaviour {
    public Led[] Leds;

    public StargateFly GateChicken;

    public SpriteRenderer Water;

    private int _sequenceCounter = 0;
    private int _actualCounter = 0;
    private bool _correct = false;
    private float _waitSignalTime = 0;
    private float timer;

    public void OnEnable() {
        _correct = false;
        if (!GateChicken.Dead) {
            _waitSignalTime = 3.5f;
            _actualCounter = _sequenceCounter = 0;
            Water.color = Color.white;
            StartCoroutine("SummonCoroutine");
        } else {
            Water.gameObject.SetActive(false);
            ChangeInvincibility(true);
        }
    }

    public IEnumerator SummonCoroutine() {
        timer = 0;
        while(true) {
            if(!_correct) {
                ChangeInvincibility(true);
                yield return new WaitForSeconds(1f);
                if(GetComponent<SpriteRenderer>().isVisible)
                    Singleton<AudioController>.Instance.PlayRotateSound();
                for(int i = 0; i <= _sequenceCounter; i++) {
                    yield return StartCoroutine(LightLed(Leds[i]));
                }
                ChangeInvincibility(false);
                _correct = true;
                timer = 0;
            } else {
                timer += Time.deltaTime;
                // When the input window runs out, clearing _correct makes the next loop replay the
                // sequence from the first light.
                if(!_correct || timer > _waitSignalTime) {
                    _correct = false;
                    _actualCounter = 0;
                }
            }
            
            yield return null;
        }
    }

    public void ChangeInvincibility(bool value) {
        for(int i = 0; i <= 3; i++)
            Leds[i].Invincible = value;
    }

    public bool CheckMyNumber(int number) {
        // A shot counts only if its number is the next expected index. For example, with
        // _sequenceCounter at 1, lights 0 then 1 complete the round.
        _correct = (_actualCounter == number);
        if(_correct) {
            if(_actualCounter == 0) {
                // The input window's timer restarts on the first correct shot of a round.
                timer = 0;
            }
            _actualCounter++;
            if(_actualCounter > _sequenceCounter) {
                _correct = false;
                _actualCounter = 0;
                _sequenceCounter++;
                _waitSignalTime += 0.75f;

                StartCoroutine(FadeWater(0.35f));

                if(_sequenceCounter > 3) {
                    StopCoroutine("SummonCoroutine");
                    StartCoroutine(Finish());
                }
            }
            return true;
        } else {
            // A wrong shot resets progress and returns false, so the coroutine replays the
            // sequence.
            _actualCounter = 0;
            return _correct;
        }
    }

    IEnumerator FadeWater(float time) {
        float startTime = time;
        // With four Leds, step is 0.2, so after round k the alpha drops to 1 - (k+1)*0.2. For
        // example, it is 0.6 after the first round.
        float step = 1f / (Leds.Length + 1);
        float start = Water.color.a;
        float end = 1 - (_sequenceCounter + 1) * step;

        while(time >= 0) {
            time -= Time.deltaTime;
            // time/startTime falls from 1 to 0, so SmoothStep eases from the old alpha to end. The
            // line after the loop pins the alpha at exactly end.
            Water.color = new Color(1f, 1f, 1f, Mathf.SmoothStep(end, start, time / startTime));
            yield return null;
        }
        Water.color = new Color(1f, 1f, 1f, end);
    }

    IEnumerator LightLed(Led led) {
        led.Renderer.enabled = true;
        yield return new WaitForSeconds(0.7f);
        led.Renderer.enabled = false;
    }

    public IEnumerator Finish() {
        yield return new WaitForSeconds(0.7f);
        for(int i = 0; i < Leds.Length; i++) {
            Leds[i].gameObject.SetActive(false);
        }
        Singleton<AchievementsController>.Instance.HandleStargate();
        GateChicken.gameObject.SetActive(true);
    }
}
