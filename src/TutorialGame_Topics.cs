/*
 * Three topic values: fade the tutorial game panel in, fade it out, or ask whether it is open.
 */
using UnityEngine;

public enum TutorialGame_Topics
{
	#region FadeInTutorialGamePanel
	FadeInTutorialGamePanel,
	#endregion

	#region FadeOutTutorialGamePanel
	FadeOutTutorialGamePanel,
	#endregion
	
	#region GetTutorialPanelIsOpenRequest
	GetTutorialPanelIsOpenRequest
	#endregion
}
