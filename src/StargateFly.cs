/*
 * The gate chicken. When enabled and not dead, it starts at a fixed point, fades in over half a
 * second while rising at 200 units per second, and deactivates when it reaches height 150.
 */
using UnityEngine;
using System.Collections;

public class StargateFly : ShootableObject {
    private SpriteRenderer _renderer;
    private float _speed = 200;

    public override void OnEnable() {
        base.OnEnable();
        _renderer = GetComponent<SpriteRenderer>();
        // A chicken restored as dead skips the flight.
        if(Dead)
            return;
        transform.position = new Vector3(2785, -750, 0);

        StartCoroutine(MoveCoroutine());

        _renderer.color = new Color(1, 1, 1, 0);
    }

    public IEnumerator MoveCoroutine() {
        Invincible = false;
        float timer = 0;
        while(transform.position.y < 150) {
            if(timer <= 1f)
                timer = Mathf.Min(1, timer + (Time.deltaTime * 2));
            _renderer.color = new Color(1, 1, 1, timer);
            transform.position += Vector3.up * Time.deltaTime * _speed;
            yield return null;
        }
        gameObject.SetActive(false);
    }

    public override void Hit() {
        base.Hit();
    }
}
