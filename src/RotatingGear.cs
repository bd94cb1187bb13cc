/*
 * Spins this object about z by Speed degrees per second, counter-clockwise unless
 * ClockwiseRotating is set. The angle accumulates in zRotation.
 */
using UnityEngine;

public class RotatingGear : MonoBehaviour
{
    public float zRotation, Speed;
    public bool ClockwiseRotating;
    void Update()
    {
        if(ClockwiseRotating == false)
        {
            zRotation = zRotation + Time.deltaTime * Speed;
        }else
        {
            zRotation = zRotation + -Time.deltaTime * Speed;
        }
        transform.rotation = Quaternion.Euler(0, 0, zRotation);
    }
}
