/*
 * When an object with a PlayerController enters this 2D trigger, calls its respawn.
 */
using UnityEngine;

public class deathArea : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.GetComponent<PlayerController>()) {
            collision.GetComponent<PlayerController>().respawn();
        }
    }
}
