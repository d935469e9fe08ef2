/*
 * Empty component whose attribute allows only one instance per GameObject.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class SteamManager : MonoBehaviour
{
}
