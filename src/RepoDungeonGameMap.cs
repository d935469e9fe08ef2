/*
 * Holds the scene references ManagerDungeonGameMap reads: canvas group, tween endpoints, prefabs
 * it instantiates, both panels, room sprites indexed by node type, and back image.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameMap : MonoBehaviour {

	public CanvasGroup canvasGroup;
	public RectTransform whereToStart;
	public RectTransform whereToGo;

	public GameObject mapPointPrefab;
	public GameObject mapPointLinkPrefab;
	public GameObject verticalRowPrefab;

	public GameObject mapPointsPanel;
	public GameObject linksPanel;

	public Sprite[] roomTypes;

	public GameObject backImageGo;
}
