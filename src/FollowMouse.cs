/*
 * Moves this object smoothly toward the world point under the mouse, distanceFromCamera in front
 * of the main camera.
 */
using UnityEngine;

public class FollowMouse : MonoBehaviour
{
    public float speed = 8.0f;
    public float distanceFromCamera = 5f;

    void Update()
    {
        Vector3 mousePosition = Input.mousePosition;
        mousePosition.z = distanceFromCamera;
        Vector3 targetPosition = Camera.main.ScreenToWorldPoint(mousePosition);

        // 1 - exp(-speed*dt) keeps the smoothing frame-rate independent: at speed 8 and dt 0.0167
        // it closes about 12.5% of the gap per frame.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, targetPosition, 1 - Mathf.Exp(-speed * Time.deltaTime));
        transform.position = smoothedPosition;
    }
}
