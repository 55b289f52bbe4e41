/*
 * Shows a random number sprite and sets the points tier of every linked shootable to 1 if the
 * picked sprite is superNumber, or to 0 otherwise. Both Start and ChangeNumber reroll.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Numbers : MonoBehaviour {
    public Sprite[] numbers;
    public Sprite superNumber;
    public ShootableObject[] objects;

    private SpriteRenderer spriteRenderer;

    public void Start() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = RandomSprite();
    }

    public void ChangeNumber() {
        spriteRenderer.sprite = RandomSprite();
    }

    private Sprite RandomSprite() {
        // Integer Random.Range excludes its upper bound, so any index of numbers can be picked.
        Sprite sprite = numbers[Random.Range(0, numbers.Length)];
        int pointTier = (sprite == superNumber ? 1 : 0);
        foreach(ShootableObject shootable in objects) {
            shootable.PointsTier = pointTier;
        }
        return sprite;
    }
}
