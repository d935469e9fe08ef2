/*
 * Tags an object with a HotSpots name and a stored Vector3 position.
 */
using UnityEngine;

[System.Serializable]
public class HotSpot : MonoBehaviour
{
    public HotSpots hotspotName;
    public Vector3 myPosition;
}
