/*
 * Spins its object about local Z at speed degrees per second.
 */
using UnityEngine;

public class RotateLocalZ : MonoBehaviour
{
    public float speed = 360f;

    private void Update()
    {
        transform.localRotation *= Quaternion.Euler(0f, 0f, speed * Time.deltaTime);
    }
}
