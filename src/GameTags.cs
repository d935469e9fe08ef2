/*
 * Seven tags are numbered from zero to six, with StandardFont as the zero default value.
 */
using UnityEngine;
using UnityEngine.Events;

public enum GameTags
{
	StandardFont = 0,
	LongTextFont = 1,
	TitleTextFont = 2,
	DefaultData = 3,
	AssetsKeeper = 4,
	AbilitySlot = 5,
	LinksPanel = 6,
}
