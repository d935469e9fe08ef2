/*
 * Path image whose fill amount shows how much of the path is drawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonChoose_Path : MonoBehaviour
{
    public Image pathImage;
}
