/*
 * SimulateClick is the only member and is explicitly zero, which makes it the default value.
 */
using UnityEngine.UI;

public enum SwitchSceneModifiedTopics
{
	SimulateClick = 0,
}
