/*
 * Moves left each frame at speed units per second and destroys itself once it is more than
 * destroyX behind the player's x. Trigger contacts go through CheckDamage, with a one-second
 * cooldown after any player contact.
 */
using NaughtyAttributes;
using UnityEngine;

public class FlyingEnemy : Enemy {
    [SerializeField] float speed;
    public float Speed { get { return speed; } set { speed = value; } }
    [SerializeField] float destroyX;

    /// <summary>
    /// Starting at -10 leaves the first contact unblocked, since Time.time minus -10 is at least
    /// 10.
    /// </summary>
    float cooldownStamp = -10;

    protected override void SetupStateMachine() {
        stateMachine.NewState("Flying", null, FlyingUpdate);
    }
    void FlyingUpdate() {
        transform.position += Vector3.left * speed * Time.deltaTime;
        // With the player at x 20 and destroyX 15, the enemy is destroyed once its x is below 5.
        if (levelInfo.GetPlayerPosition().x - destroyX > transform.position.x) {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (Time.time - cooldownStamp < 1f) {
            return;
        }
        if (CheckDamage(collision.transform)) {
            cooldownStamp = Time.time;
        }

    }
}
