/*
 * On colliding with an object tagged Trampoline, sets the assigned body's vertical velocity to
 * jumpForce, keeping horizontal speed.
 */
using UnityEngine;

public class trampoline : MonoBehaviour {
    public Rigidbody2D rb;
    public float jumpForce;
    public GameObject effect;
    public PlayerController pc;

    private void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject.tag == "Trampoline") {
            rb.velocity = new Vector2(rb.velocity.x, Vector2.up.y*jumpForce);
        }
    }
}
