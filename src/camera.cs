/*
 * Each frame, moves this object to the player's x and y while keeping its own z.
 */
using UnityEngine;

public class camera : MonoBehaviour {
    public Transform player;
    public Vector3 offset;

    void Update() {
        
        offset = transform.position;
        offset.x = player.position.x;
        offset.y = player.position.y;
        transform.position = offset;
    }
}
