/*
 * Empty component that the mid UI section manager holds a reference to.
 */
using UnityEngine;

public class RepoDeckBuilderMidUiSection : MonoBehaviour
{
}
