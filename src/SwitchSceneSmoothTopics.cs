/// <summary>
/// Three members are numbered from zero to two; BlackPanelSmoothSwitchScene is the default.
/// </summary>
public enum SwitchSceneSmoothTopics
{
	BlackPanelSmoothSwitchScene = 0,
	BlackPanelGenericSmooth = 1,
	BlackPanelGenericCanvasManipulation = 2,
}
