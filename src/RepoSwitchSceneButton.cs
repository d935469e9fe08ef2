/*
 * Holds the Button whose clicks the scene-switch manager listens to.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoSwitchSceneButton : MonoBehaviour
{
    public Button button;
}
