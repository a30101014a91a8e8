/*
 * Spins the object every frame by rotation × speedOfRotation × frame time × 20.
 */
using UnityEngine;

public class ObjectRotate : MonoBehaviour
{
    public Vector3 rotation;
    public float speedOfRotation = 1;

    private void Start()
    {
    }

    private void Update()
    {
        transform.Rotate(rotation * speedOfRotation * Time.deltaTime * 20);
    }
}
