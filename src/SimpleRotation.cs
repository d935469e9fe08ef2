/*
 * Spins this object every frame by rotationAmount degrees per second on its local Euler angles.
 */
using UnityEngine;

public class SimpleRotation : MonoBehaviour
{
    public Vector3 rotationAmount;

    private Transform myTransform;

    private void OnEnable()
    {
        myTransform = transform;
    }

    private void Update()
    {
        myTransform.localEulerAngles += rotationAmount * Time.deltaTime;
    }

}
