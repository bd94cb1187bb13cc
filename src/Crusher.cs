/*
 * Moves a crusher between a start point offsetY below its parent and a point crusherLength further
 * down, and sends any player it touches back to their checkpoint.
 */
using UnityEngine;

public class Crusher : MonoBehaviour
{
    Vector2 pos;
    Vector2 endPos;

    [SerializeField]
    private float speed;
    [SerializeField]
    private float offsetY;
    [SerializeField]
    private float crusherLength;
    // Start is called before the first frame update
    void Start()
    {
        // Both end points are computed once here, so moving the parent later does not move the
        // path.
        pos = new Vector2(transform.parent.position.x, (transform.parent.position.y - offsetY));
        endPos = new Vector2(pos.x, pos.y - crusherLength); 
    }

    void FixedUpdate()
    {
        // PingPong sweeps 0 to 1 and back every 2/speed seconds; for example, speed 0.5 gives one
        // full down-and-up cycle in 4 seconds.
        transform.position = Vector2.Lerp(pos, endPos, Mathf.PingPong(Time.time * speed, 1.0f));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<PlayerController>() != null)
        {
            collision.GetComponent<PlayerController>().respawn();
        }
    }
}
