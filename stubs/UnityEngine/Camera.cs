// Stand-in for UnityEngine.Camera and DepthTextureMode (Unity rendering): renders nothing; keeps its settings and maps
// screen points to world points.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A camera that renders nothing.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// The first active and enabled camera whose object is tagged "MainCamera", or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.isActiveAndEnabled && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>Whether the projection is orthographic.</summary>
        public bool orthographic { get; set; }

        /// <summary>Half the view height in world units, when orthographic.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>Vertical field of view in degrees, when perspective.</summary>
        public float fieldOfView { get; set; } = 60f;

        /// <summary>Which depth textures the camera makes (kept only).</summary>
        public DepthTextureMode depthTextureMode { get; set; }

        /// <summary>
        /// The world point at screen pixel (x, y), z world units in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 _position)
        {
            float aspect = (float)Screen.width / Screen.height;
            float nx = _position.x / Screen.width * 2f - 1f;
            float ny = _position.y / Screen.height * 2f - 1f;
            float halfHeight = orthographic ? orthographicSize : _position.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3(nx * halfHeight * aspect, ny * halfHeight, _position.z);
            return transform.position + transform.rotation * local;
        }
    }

    /// <summary>
    /// Depth textures a camera makes.
    /// </summary>
    [Flags]
    public enum DepthTextureMode
    {
        /// <summary>None.</summary>
        None = 0,

        /// <summary>Depth.</summary>
        Depth = 1,

        /// <summary>Depth and normals.</summary>
        DepthNormals = 2,
    }
}
