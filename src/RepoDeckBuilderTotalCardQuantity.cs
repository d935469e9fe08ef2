/*
 * Holds the Text label where the equipped card total is written.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDeckBuilderTotalCardQuantity : MonoBehaviour
{
    public Text text;
}
