/*
 * PlaySlidesLoopRequest is the only member and is explicitly zero, so it is the default value.
 */
using UnityEngine.UI;

public enum LoopSlidesOneShot_Topics
{
	PlaySlidesLoopRequest = 0,
}
