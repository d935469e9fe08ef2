/*
 * Nine members are explicitly numbered from zero to eight without gaps; FadeInPanelRequest is the
 * zero default.
 */
using UnityEngine;
using UnityEngine.UI;

public enum SelectedCard_Topics
{
	FadeInPanelRequest = 0,
	MovePanel = 1,
	GetRectTransformRequest = 2,
	GetSelectedCard = 3,
	SetSelectedCard = 4,
	RemoveSelectedSlot = 5,
	SetBackgroundColor = 6,
	SetPositiveRotationListener = 7,
	SetNegativeRotationListener = 8,
}
