using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the last checkpoint the player touched counts, and respawn() teleports the player
        // to this transform.
        if(collision.GetComponent<PlayerController>() != null)
        {
            FindObjectOfType<PlayerController>().checkpoint = transform;
            enabled = false;
        }
    }
}
