/*
 * Builds and animates a dungeon map UI from a list of LevelNode objects received through the event
 * manager. A creation request places the nodes into a grid whose rows are padded evenly around
 * logic row 0. It then instantiates one layout row per grid row, with a point object per cell. A
 * coroutine waits for the layout pass, freezes the layouts, draws a stretched and rotated link
 * image for each next-node coordinate, and starts UpdateCo, which re-fits the links and the panel
 * offset every frame. DestroyMap tears down the grid objects, links and coroutine, and show and
 * hide requests slide, fade and scale the whole map while UI interactions are disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GameSparks.Core;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class ManagerDungeonGameMap : ManagerBaseClass{

	[Serializable]
	class MapNode{
		public CanvasGroup canvasGroup;
		public Image image;
		public LevelNode levelNode;
		public List<MapLink> links;
	}

	[Serializable]
	class MapLink{

		public CanvasGroup canvasGroup;
		public Image image;
		public NodeCoordinates destinationCoords;

	}

	#region Variables
	/// <summary>
	/// Indexed [graphic row, column]. Graphic row i holds logic row minNegativeRow + i, with
	/// minNegativeRow taken from ConvertNodeListToMapStructure, so the logic rows are centred in
	/// the array; columns are used as given, starting from 0.
	/// </summary>
	MapNode[,] mapStructure;

	/// <summary>
	/// Holds the same list object that was passed to MapCreation, not a copy, so the Clear in
	/// DestroyMap also empties that list.
	/// </summary>
	List<LevelNode> nodes = new List<LevelNode>();
	List<VerticalLayoutGroup> verticalLayouts = new List<VerticalLayoutGroup>();

	/// <summary>
	/// First graphic row that contains a node, set by FindEffectiveRows; it stays -1 while none has
	/// been found.
	/// </summary>
	int startingRow = -1;

	/// <summary>
	/// Lowest and highest logic row of the nodes, plus a reference row reset to 0; together they
	/// give the horizontal offset of the panels in CreateLinks and UpdateCo.
	/// </summary>
	int startingLogicRow;
	int endingLogicRow;
	int nodeRow;

	// references
	[SerializeField] private RepoDungeonGameMap repoDungeonGameMap;

	/// <summary>
	/// Width given to every link's sizeDelta.
	/// </summary>
	[Range(- 2000f, -1000f)]
	[SerializeField] float linkWidth;
	/// <summary>
	/// Added to the stepped link length that UpdateCo computes.
	/// </summary>
	[Range(- 1000f, 0f)]
	[SerializeField] float linkBaseHeight;
	/// <summary>
	/// baseMagnitudeMulti turns the distance between points into steps of 100 units of link height
	/// in UpdateCo; scaleBaseValue and scaleMulti set the link scale together with the cell count.
	/// </summary>
	[SerializeField][Range( 0.01f, 001f)] float baseMagnitudeMulti;
	[SerializeField][Range( 0.05f, 0.5f)] float scaleBaseValue;
	[SerializeField][Range( 1f, 100f)] float scaleMulti;

	[Range(-2000f, 2000f)]
	[SerializeField] float backImageBaseValue;
	[Range(0f, 1500f)]
	[SerializeField] float backImagePerRowValue;
	[Range(1f, 2f)] 
	float basePow;
	/// <summary>
	/// Total horizontal offset budget, divided by the number of graphic rows to get the offset per
	/// logic row.
	/// </summary>
	[Range(100f, 900f)] 
	[SerializeField] float baseMove;

	/// <summary>
	/// The running UpdateCo of the current map, stopped when the map is destroyed.
	/// </summary>
	Coroutine updateCo;
	#endregion


	// All events should be added here when creating new bridges between files
	#region Setting Events
	protected override void AddEvents(){

		base.AddEvents();

		// Registers the topics this manager handles: the creation topic carries the node list, and
		// the others carry no payload.
		EventManager.AddEvent<List<LevelNode>>(DungeonGameTopics.DungeonMapCreationRequest, TopicType.Event, true);
		EventManager.AddEvent(DungeonGameTopics.DestroyMap, true);

		EventManager.AddEvent(DungeonGameTopics.ShowMapRequest, true);
		EventManager.AddEvent(DungeonGameTopics.HidMapRequest, true);

	}

	#endregion

	#region Adding Listeners
	protected override void AddListeners(){

		base.AddListeners();

		EventManager.AddListener<List<LevelNode>>(DungeonGameTopics.DungeonMapCreationRequest, MapCreation);

		// Tears the current map down and expects MapCreation to have built mapStructure. The
		// coroutine is stopped first so that UpdateCo does not touch the objects destroyed below.
		EventManager.AddListener(DungeonGameTopics.DestroyMap, () =>{
			
			if(updateCo != null){
				StopCoroutine(updateCo);
			}

            for(int i = 0; i < mapStructure.GetLength(0); i++){
				for(int j = 0; j < mapStructure.GetLength(1); j++){

					MapNode node = mapStructure[i,j];

					DestroyObject(node.canvasGroup.gameObject);

					// Nodes without outgoing links keep a null list, so they are skipped here.
					if(node.links != null){
						foreach(MapLink link in node.links){
							Destroy(link.canvasGroup.gameObject);

						}
					}

				}
			}

			foreach(VerticalLayoutGroup v in verticalLayouts){
				DestroyObject(v.gameObject);
			}

			verticalLayouts.Clear();
			verticalLayouts.TrimExcess();

			nodes.Clear();
			nodes.TrimExcess();

			// Turns the panel's HorizontalLayoutGroup back on; the next CreateLinks waits until it
			// is active and enabled.
			repoDungeonGameMap.mapPointsPanel.GetComponent<HorizontalLayoutGroup>().enabled = true;
		});

		EventManager.AddListener(DungeonGameTopics.ShowMapRequest, () =>{

			StartCoroutine(MapShow());

		});

		EventManager.AddListener(DungeonGameTopics.HidMapRequest, () =>{

			StartCoroutine(MapHid());

		});
	}
	#endregion

	#region Methods
	/// <summary>
	/// Entry point of the creation request. A null or empty list logs an error and builds nothing.
	/// The grid is built and filled in one call, but the links are drawn by a coroutine because
	/// they need positions from a finished layout pass.
	/// </summary>
	void MapCreation(List<LevelNode> _nodes){
		if(_nodes == null || _nodes.Count == 0){
			Debug.LogError("Level Nodes List is impossible to retrieve, cannot create the Map\n");
			return;
		}
		nodes = _nodes;

		ConvertNodeListToMapStructure();

		CreateVerticalRows();

		StartCoroutine(CreateLinks());

	}

	void ConvertNodeListToMapStructure(){
		
		// Row range of the nodes. Columns start at 0, so maxColumn is a count; for example,
		// columns 0..2 give 3.
		int maxPositiveRow = nodes.Max(x => x.nodeCoordinates.nodeRowPosition);
		int minNegativeRow = nodes.Min(x => x.nodeCoordinates.nodeRowPosition);
		int maxColumn = nodes.Max(x => x.nodeCoordinates.nodeColumnPosition) + 1;
		int maxRow = maxPositiveRow - minNegativeRow + 1;

		if(debugMode){
			Debug.Log("Max Positive Row " + maxPositiveRow + "\n");
			Debug.Log("Min Negative Row " + minNegativeRow + "\n");
			Debug.Log("Max Column " + maxColumn + "\n");
			Debug.Log("Max Row " + maxRow + "\n");
		}



		// Pads the shorter side until both reach the same distance from row 0, so logic row 0 sits
		// in the middle of the grid. Example: rows -1..3 give 5 rows; this loop moves
		// minNegativeRow to -3 and maxRow to 7, covering -3..3.
		while(maxPositiveRow > Math.Abs(minNegativeRow)){
			minNegativeRow -= 1;
			maxRow += 1;
		}

		while(maxPositiveRow < Math.Abs(minNegativeRow)){
			maxPositiveRow += 1;
			maxRow += 1;
		}

		if(debugMode){
			Debug.Log("Max Positive Row " + maxPositiveRow + "\n");
			Debug.Log("Min Negative Row " + minNegativeRow + "\n");
			Debug.Log("Max Column " + maxColumn + "\n");
			Debug.Log("Max Row " + maxRow + "\n");
		}
			
		// Every cell gets a MapNode even when it is empty, so later loops never meet a null cell.
		mapStructure = new MapNode[maxRow, maxColumn];

		for(int i = 0; i < maxRow; i++){
			for(int j = 0; j < maxColumn; j++){
				mapStructure[i, j] = new MapNode();

				// Find returns the first node with these coordinates, so any duplicate coordinate
				// is ignored; no match leaves levelNode null.
				mapStructure[i, j].levelNode = nodes.Find(x => x.nodeCoordinates.nodeRowPosition == (minNegativeRow + i) && x.nodeCoordinates.nodeColumnPosition == j);
				if(mapStructure[i,j].levelNode == null){
					if(debugMode){
						Debug.Log("There is an empty node at Map Row " + i + " and Map Column " + j + "\n");
					}
				}else{
					if(debugMode){
						Debug.Log("At Map Row " + i + " and Map Column " + j + " there is a node with Logic Row " + mapStructure[i, j].levelNode.nodeCoordinates.nodeRowPosition  + " and Logic Column " + mapStructure[i, j].levelNode.nodeCoordinates.nodeColumnPosition + "\n");
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds one VerticalLayoutGroup row object per graphic row under the panel's
	/// HorizontalLayoutGroup, with one point object per column, so the layout places every cell,
	/// empty ones included.
	/// </summary>
	void CreateVerticalRows(){
		
		for(int i = 0; i < mapStructure.GetLength(0); i++){

			GameObject mapRow = Instantiate(repoDungeonGameMap.verticalRowPrefab, repoDungeonGameMap.mapPointsPanel.transform);
			verticalLayouts.Add(mapRow.GetComponent<VerticalLayoutGroup>());

			mapRow.name = "Map Row " + i;

			for(int j = 0; j < mapStructure.GetLength(1); j++){

				GameObject mapNode = Instantiate(repoDungeonGameMap.mapPointPrefab, mapRow.transform);
				mapNode.transform.eulerAngles = Vector3.back;
				mapNode.transform.localScale *= 2f;

				if(mapStructure[i,j].levelNode != null){
					// The node type, cast to int, indexes the roomTypes sprite array; empty cells
					// keep the prefab's sprite until SwitchOffUndiscoveredNodes clears them.
					mapNode.GetComponent<Image>().sprite = repoDungeonGameMap.roomTypes[(int)(mapStructure[i,j].levelNode.nodeType)];
				}
				mapNode.name = i + " " + j;

				// These references are how CreateLinks, UpdateCo and DestroyMap reach the point
				// objects.
				mapStructure[i, j].canvasGroup = mapNode.GetComponent<CanvasGroup>();
				mapStructure[i, j].image = mapNode.GetComponent<Image>();

			}

		}

	}

	/// <summary>
	/// Draws the links once layout positions exist, hides empty cells, moves both panels under the
	/// back image, applies the row offset and starts UpdateCo.
	/// </summary>
	IEnumerator CreateLinks(){
		FindEffectiveRows();

		// Waits until the panel's layout is active, then for the end of that frame, after its
		// layout pass, so node positions are valid before they are read.
		yield return new WaitUntil(() =>{

			return repoDungeonGameMap.mapPointsPanel.GetComponent<HorizontalLayoutGroup>().isActiveAndEnabled;

		});
		yield return new WaitForEndOfFrame();

		// Freezes the layouts: the row layouts are switched off so they no longer rearrange the
		// points, and the panel layout stops controlling and expanding the row sizes.
		foreach(VerticalLayoutGroup v in verticalLayouts){
			v.enabled = false;
		}

		repoDungeonGameMap.mapPointsPanel.GetComponent<HorizontalLayoutGroup>().childControlHeight = false;
		repoDungeonGameMap.mapPointsPanel.GetComponent<HorizontalLayoutGroup>().childControlWidth = false;
		repoDungeonGameMap.mapPointsPanel.GetComponent<HorizontalLayoutGroup>().childForceExpandHeight = false;
		repoDungeonGameMap.mapPointsPanel.GetComponent<HorizontalLayoutGroup>().childForceExpandWidth = false;

		for(int i = 0; i < mapStructure.GetLength(0); i++){
			for(int j = 0; j < mapStructure.GetLength(1); j++){
				// Skips empty cells and nodes with no next coordinates.
				if(mapStructure[i, j].levelNode == null || mapStructure[i, j].levelNode.nextLevelNodeCoordinates == null || mapStructure[i, j].levelNode.nextLevelNodeCoordinates.Count == 0){
					continue;
				}
				foreach(NodeCoordinates coord in mapStructure[i, j].levelNode.nextLevelNodeCoordinates){

					// Looks up the destination by its logic coordinates; its graphic row is found
					// again below to measure how many rows the link spans.
					MapNode node = SearchNodeInMapStructure(coord.nodeRowPosition, coord.nodeColumnPosition);
					GameObject linkGameObject = Instantiate(repoDungeonGameMap.mapPointLinkPrefab, repoDungeonGameMap.linksPanel.transform);

					if(mapStructure[i, j].links == null){
						mapStructure[i, j].links = new List<MapLink>();
					}

					MapLink link = new MapLink{
						canvasGroup = linkGameObject.GetComponent<CanvasGroup>(),
						image = linkGameObject.GetComponent<Image>(),
						destinationCoords = new NodeCoordinates{ nodeRowPosition = coord.nodeRowPosition, nodeColumnPosition = coord.nodeColumnPosition}
					};

					mapStructure[i, j].links.Add(link);

					linkGameObject.name = "Link between Logic Node " + mapStructure[i,j].levelNode.nodeCoordinates.nodeRowPosition + " " + mapStructure[i,j].levelNode.nodeCoordinates.nodeColumnPosition + " and Logic Node " + link.destinationCoords.nodeRowPosition + " " + link.destinationCoords.nodeColumnPosition;

					Vector3 origin = mapStructure[i, j].canvasGroup.gameObject.transform.position;
					Vector3 destination = node.canvasGroup.gameObject.transform.position;

					int distanceOfRows = Math.Abs(i - SearchNodeIndexInMapStructure(node.levelNode.nodeCoordinates.nodeRowPosition, node.levelNode.nodeCoordinates.nodeColumnPosition));

					// The link sits at the midpoint, and its height grows with point distance and
					// by a factor of 1.5 for each extra row spanned: points 400 units apart over
					// one row give 40, and over two rows give 60. UpdateCo recomputes size and
					// scale with its own formulas on its first frame.
					linkGameObject.transform.position = (origin + destination) / 2f;
					linkGameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(linkWidth, (origin - destination).magnitude * 0.1f * Mathf.Pow(1.5f, distanceOfRows - 1));

					int mapRows = mapStructure.GetLength(0);
					int mapColumns = mapStructure.GetLength(1);

					linkGameObject.GetComponent<RectTransform>().localScale = new Vector3(scaleBaseValue + (mapRows * mapColumns) * scaleMulti, scaleBaseValue + (mapRows * mapColumns) * scaleMulti, 0.1f);

					// Adding 90 degrees lays the rect's vertical axis along the line between the
					// points; a link straight to the right gets 90.
					float angle = Mathf.Rad2Deg * Mathf.Atan2((destination - origin).y, (destination - origin).x) + 90;

					Quaternion targetRot = Quaternion.Euler(0,0, angle);

					linkGameObject.GetComponent<RectTransform>().rotation = targetRot;
				}
			}
		}



		SwitchOffUndiscoveredNodes();

		// Both panels go under the back image, so their transforms now follow it.
		repoDungeonGameMap.mapPointsPanel.transform.SetParent(repoDungeonGameMap.backImageGo.transform);
		repoDungeonGameMap.linksPanel.transform.SetParent(repoDungeonGameMap.backImageGo.transform);

		// Offset per logic row times how far the middle logic row lies from nodeRow. Example:
		// logic rows -1..3 have a middle of 1; with 7 graphic rows and baseMove 700, the panels
		// shift 100 units.
		float firstTerm = ((endingLogicRow + startingLogicRow) / 2f) - nodeRow;
		float secondTerm = (baseMove) * (1f / mapStructure.GetLength(0));

		repoDungeonGameMap.mapPointsPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(secondTerm * firstTerm, 0f);
		repoDungeonGameMap.linksPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(secondTerm * firstTerm, 0f);

		// Kept so that DestroyMap can stop it.
		updateCo = StartCoroutine(UpdateCo());

	}

	/// <summary>
	/// Scans rows in order; the break only leaves the column loop, and the -1 check keeps the first
	/// row found. The logic row range comes from the node list, not the grid, so padding rows do
	/// not affect it.
	/// </summary>
	void FindEffectiveRows(){
		startingRow = -1;
		for(int i = 0; i < mapStructure.GetLength(0); i++){
			for(int j = 0; j < mapStructure.GetLength(1); j++){
				if(mapStructure[i,j].levelNode != null){
					if(startingRow == -1){
						startingRow = i;
					}
					break;
				}
			}
		}

		endingLogicRow = nodes.Max(x => x.nodeCoordinates.nodeRowPosition);
		startingLogicRow = nodes.Min(x => x.nodeCoordinates.nodeRowPosition);
		nodeRow = 0;
	}

	/// <summary>
	/// Linear scan in row-major order over every cell. It returns the first cell whose node has
	/// these logic coordinates, or logs an error and returns null. UpdateCo calls it for every link
	/// on every frame.
	/// </summary>
	MapNode SearchNodeInMapStructure(int _rowCoord, int _columnCoord){

        foreach(MapNode node in mapStructure){

			if(node == null){
				continue;
			}

			if(node.levelNode == null){
				continue;
			}

			if(node.levelNode.nodeCoordinates.nodeRowPosition == _rowCoord && node.levelNode.nodeCoordinates.nodeColumnPosition == _columnCoord){

				return node;
			}
		}
			
		Debug.LogError("Didn't find a Map Node with these logic Coords " + _rowCoord + " " + _columnCoord + "\n");
		return null;
	}

	/// <summary>
	/// Returns the first graphic row holding any node with this logic row, or -1, logging each node
	/// it passes on the way.
	/// </summary>
	int ConvertLogicToGraphicRow(int _rowCoord){

        for(int i = 0; i < mapStructure.GetLength(0); i++){
			for(int j = 0; j < mapStructure.GetLength(1); j++){

				MapNode node = mapStructure[i, j];

				if(node.levelNode != null){
					Debug.Log("Logic Node L = " + node.levelNode.nodeCoordinates.nodeRowPosition + " " + node.levelNode.nodeCoordinates.nodeColumnPosition + " G = " +  i + " " + j);
				}


                if(node.levelNode != null && node.levelNode.nodeCoordinates.nodeRowPosition == _rowCoord){

					Debug.Log("Start Node 0 0 found at Graphic Row " + i);
					return i;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Same scan as SearchNodeInMapStructure, but it returns the graphic row index, or -1 after
	/// logging an error.
	/// </summary>
	int SearchNodeIndexInMapStructure(int _rowCoord, int _columnCoord){

		for(int i = 0; i < mapStructure.GetLength(0); i++){
			for(int j = 0; j < mapStructure.GetLength(1); j++){

				MapNode node = mapStructure[i, j];

				if (node != null && node.levelNode != null && node.levelNode.nodeCoordinates.nodeRowPosition == _rowCoord && node.levelNode.nodeCoordinates.nodeColumnPosition == _columnCoord)
				{

					return i;
				}
			}
		}

		Debug.LogError("Didn't find a Map Node with these logic Coords " + _rowCoord + " " + _columnCoord + "\n");
		return -1;
	}

	void SwitchOffUndiscoveredNodes(){

		for(int i = 0; i < mapStructure.GetLength(0); i++){
			for(int j = 0; j < mapStructure.GetLength(1); j++){

				// Empty cells stay in the layout for spacing but are made fully transparent.
				if(mapStructure[i, j].levelNode == null){
					mapStructure[i,j].image.color = Color.clear;
				}

			}
		}

	}

	/// <summary>
	/// Runs every frame for as long as this object is active, so links follow the points if they
	/// move, until DestroyMap stops it.
	/// </summary>
	IEnumerator UpdateCo(){

		// On every frame, places each link again between its two points, then applies the panel
		// offset again.
		while(true){

			for(int i = 0; i < mapStructure.GetLength(0); i++){
				for(int j = 0; j < mapStructure.GetLength(1); j++){

					if(mapStructure[i, j].links == null){
						continue;
					}

					for(int k = 0; k < mapStructure[i, j].links.Count; k++){

						GameObject linkGameObject = mapStructure[i, j].links[k].image.gameObject;

						Vector3 origin = mapStructure[i, j].canvasGroup.gameObject.transform.position;

						// Index k matches because CreateLinks added one link per next coordinate,
						// in list order.
						int destinationLogicRow = mapStructure[i, j].levelNode.nextLevelNodeCoordinates[k].nodeRowPosition;
						int destinationLogicColumn = mapStructure[i, j].levelNode.nextLevelNodeCoordinates[k].nodeColumnPosition;

						MapNode destinationNode = SearchNodeInMapStructure(destinationLogicRow, destinationLogicColumn);

						Vector3 destination = destinationNode.canvasGroup.gameObject.transform.position;

						mapStructure[i, j].links[k].image.gameObject.transform.position = (origin + destination) / 2f;
						// Height rises in whole steps of 100: a distance of 950 with
						// baseMagnitudeMulti 0.01 gives 9.5, truncated to 9, so the height is 900
						// plus linkBaseHeight.
						linkGameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(linkWidth, linkBaseHeight + 100*(int)((destination - origin).magnitude * baseMagnitudeMulti));


						int mapRows = mapStructure.GetLength(0);
						int mapColumns = mapStructure.GetLength(1);

						// Scale shrinks as the grid grows: scaleBaseValue 0.1 and scaleMulti 10 on
						// a 5 by 2 grid give 0.1 + 10/10 = 1.1.
						linkGameObject.GetComponent<RectTransform>().localScale = new Vector3(scaleBaseValue + (1f) * (scaleMulti / (mapRows * mapColumns)), scaleBaseValue + (1f) * (scaleMulti / (mapRows * mapColumns)), 0.1f);

						float angle = Mathf.Rad2Deg * Mathf.Atan2((destination - origin).y, (destination - origin).x) + 90;

						Quaternion targetRot = Quaternion.Euler(0, 0, angle);

						linkGameObject.GetComponent<RectTransform>().rotation = targetRot;

					}

				}
			}

			float firstTerm = ((endingLogicRow + startingLogicRow)/ 2f) - nodeRow;
			float secondTerm = (baseMove) * (1f / mapStructure.GetLength(0));

			repoDungeonGameMap.mapPointsPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(secondTerm * firstTerm, 0f);
			repoDungeonGameMap.linksPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(secondTerm * firstTerm, 0f);

			yield return null;
		}
	}

	/// <summary>
	/// Disables UI interactions and starts the move, fade-in and scale-in from whereToStart toward
	/// whereToGo. It waits for the longest of the three durations, sets the final position exactly,
	/// then enables interactions again.
	/// </summary>
	IEnumerator MapShow(){

		EventManager.Invoke(Topic.DisableUiInteractions);

		gameObject.transform.position = repoDungeonGameMap.whereToStart.position;

		UtilitiesUI.ObjectMoving(gameObject, repoDungeonGameMap.whereToGo.gameObject, ConstantValues.MOVEINTIME, repoDungeonGameMap.whereToStart.gameObject);
		UtilitiesUI.ObjectEnhancedActivation(repoDungeonGameMap.canvasGroup, 1f, ConstantValues.FADEINTIME, 0f, 0f, 0f);
		UtilitiesUI.ObjectEnhancedScalingIn(gameObject, 1f, ConstantValues.SCALEINTIME, 0f, 0f, 0f);

		float timer = 0f;
		// Time is summed from frame deltas, so the wait ends on the first frame past the longest
		// duration.
		while(timer < Mathf.Max(new float[] {ConstantValues.MOVEINTIME, ConstantValues.FADEINTIME, ConstantValues.SCALEINTIME})){
			timer += Time.deltaTime;
			yield return null;
		}

		gameObject.transform.position = repoDungeonGameMap.whereToGo.position;

		EventManager.Invoke(Topic.EnableUiInteractions);

	}

	/// <summary>
	/// Mirror of MapShow: moves from whereToGo back to whereToStart while fading and scaling out.
	/// </summary>
	IEnumerator MapHid(){

		EventManager.Invoke(Topic.DisableUiInteractions);

		gameObject.transform.position = repoDungeonGameMap.whereToGo.position;

		UtilitiesUI.ObjectMoving(gameObject, repoDungeonGameMap.whereToStart.gameObject, ConstantValues.MOVEINTIME, repoDungeonGameMap.whereToGo.gameObject);
		UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameMap.canvasGroup, 1f, 0f, ConstantValues.FADEOUTTIME, 0f);
		UtilitiesUI.ObjectEnhancedScalingOut(gameObject, 1f, 0f, ConstantValues.SCALEOUTTIME, 0f);

		float timer = 0f;
		while(timer < Mathf.Max(new float[] {ConstantValues.MOVEINTIME, ConstantValues.FADEOUTTIME, ConstantValues.SCALEOUTTIME})){
			timer += Time.deltaTime;
			yield return null;
		}

		gameObject.transform.position = repoDungeonGameMap.whereToStart.position;

		EventManager.Invoke(Topic.EnableUiInteractions);

	}
	#endregion
}
