/*
 * Spins its object around its own forward axis at 90 degrees per second.
 */
using UnityEngine;

public class Rotate_Z : MonoBehaviour
{
    void Update()
    {
        //rotate around while hovering
        transform.RotateAround(transform.position, transform.forward, (Time.deltaTime*90f));
    }
}
