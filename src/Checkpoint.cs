using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the last checkpoint touched counts, and respawn() teleports the player to this
        // transform.
        FindObjectOfType<PlayerController>().checkpoint = transform;
        enabled = false;
    }
}
