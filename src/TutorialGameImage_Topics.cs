/*
 * Single topic value, a request to change the tutorial game image.
 */
using UnityEngine;

public enum TutorialGameImage_Topics
{
	#region ChangeTutorialGameImageRequest
	ChangeTutorialGameImageRequest
	#endregion
}
