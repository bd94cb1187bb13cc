/*
 * Turns on this object's Rigidbody2D simulation when a PlayerController enters its trigger, so the
 * bridge drops under physics.
 */
using UnityEngine;

public class BridgeBreaking : MonoBehaviour
{
    public void fall()
    {
        gameObject.GetComponent<Rigidbody2D>().simulated = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<PlayerController>() != null)
        {
            fall();
        }
    }
}
