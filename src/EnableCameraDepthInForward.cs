using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
    private void Start()
    {
        Set();
    }

    private void Set()
    {
        #if UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE

        if (GetComponent<Camera>().depthTextureMode.Equals(DepthTextureMode.None))
        {
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        }

        #endif
    }
}
