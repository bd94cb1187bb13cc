using UnityEngine;

public class MemoryFollow : MonoBehaviour
{
    public Transform player;
    public Vector3 offset;
    private Vector3 pos;

    // Update is called once per frame
    void Update()
    {
        pos = player.position;
        // z is forced to 0, so offset.z has no effect.
        transform.position = new Vector3(pos.x + offset.x, pos.y + offset.y, 0);
    }
}
