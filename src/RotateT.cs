/*
 * Spins the object about its z axis at Speed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class RotateT : MonoBehaviour
{
    public float Speed;

    void Update()
    {
        transform.Rotate(0, 0, Speed * Time.deltaTime);
    }
}
