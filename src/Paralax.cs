using UnityEngine;

/// <summary>
/// paralaxEffect 0 pins the layer in world space and 1 moves it with the camera, so values in
/// between scroll slower than the foreground.
/// </summary>
public class Paralax : MonoBehaviour
{
    public GameObject cam;
    // This is how strong the effect is
    public float paralaxEffect;
    // starting position of the scrolling
    float length, startpos;

    // Start is called before the first frame update
    void Start()
    {
        startpos = this.transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
    }

    void FixedUpdate()
    {
        float move = cam.transform.position.x * (1 - paralaxEffect);
        float distance = cam.transform.position.x * paralaxEffect;

        transform.position = new Vector3(startpos + distance, this.transform.position.y, this.transform.position.z);

        // After the camera runs more than one sprite width past this tile, the origin jumps a
        // width. Example: width 20, effect 0.5, camera x 50 gives move 25 > 20, so startpos
        // becomes 20.
        if (move > startpos + length)
        {
            startpos = startpos + length;
        }
        else if (move < startpos - length)
        {
            startpos = startpos - length;
        }
    }
}
