/*
 * On Awake it deactivates its own GameObject and resets its tag to Untagged.
 */
using UnityEngine;

public class CameraDisabler : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(false);
        gameObject.tag = "Untagged";
    }
}
