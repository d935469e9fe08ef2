/*
 * Holds the button that ManagerResetData hooks up to delete save data.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoResetData : MonoBehaviour
{
    public Button button;
}
