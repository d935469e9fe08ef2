/*
 * Builds a dungeon map as a list of rooms on a column and row grid, fills the rooms with enemies
 * from weighted monster pools, and answers reward rarity requests, all through event topics. A
 * generation request runs in a fixed order: load the instance data and matching settings, lay out
 * the main path on row 0 ending in the boss room, grow side branches that end in loot rooms, shift
 * rooms up or down at random, then place the player on the first room and publish the nodes. Two
 * load topics reuse a saved map, either unchanged or with enemies rerolled outside the boss
 * column. Every weighted choice goes through the shared probabilities list, which a caller fills
 * and CalculateProbability consumes and clears. SpawnMonsters needs levelPossibilityChosen to be
 * set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using Random = System.Random;

public class DungeonGenerator : ManagerBaseClass
{

	#region Class Variables
	
	/// <summary>
	/// One entry per dungeon; each entry path picks the first entry whose settings name equals the
	/// instance's currentDungeon.
	/// </summary>
	[SerializeField] private DungeonGenerationData[] dungeonConfigurator;

	/// <summary>
	/// Settings of the dungeon being built or loaded; every entry path sets this before any roll or
	/// spawn reads it.
	/// </summary>
	private DungeonGenerationSettings dungeonToGenerate;
	/// <summary>
	/// Instance whose nodes list is built or rewritten here and then sent with
	/// DungeonMapCreationRequest.
	/// </summary>
	private DungeonInstanceData dungeonInstanceData;

	/// <summary>
	/// One generator serves every roll in this class: weighted picks, candidate choice and row
	/// shifts.
	/// </summary>
	private readonly Random numberGenerator = new Random();

	/// <summary>
	/// Scratch weight list: a caller appends one weight per option and then calls
	/// CalculateProbability, which empties it whatever the outcome.
	/// </summary>
	private List<int> probabilities = new List<int>();
	/// <summary>
	/// Layout of the current map; SpawnMonsters reads its levelPoolLink by room column, so it must
	/// be set before any room is spawned.
	/// </summary>
	private LevelsGeneration levelPossibilityChosen;

	#endregion //CLASS VARIABLES

	protected override void AddEvents()
	{
		base.AddEvents();
		
		// CalculateReward below is registered as a function topic that takes an int and returns a
		// RarityCard.
		EventManager.AddEvent(DungeonGameTopics.DungeonGenerationRequest, true);
		EventManager.AddEvent<DungeonInstanceData>(DungeonGameTopics.LoadOldDungeonOldMonsters, TopicType.Event, true);
		EventManager.AddEvent<DungeonInstanceData>(DungeonGameTopics.LoadOldDungeonNewMonsters, TopicType.Event, true);
		EventManager.AddEvent<RarityCard, int>(DungeonToolTopics.CalculateReward, TopicType.Function, true);
	}

	protected override void AddListeners()
	{
		base.AddListeners();

		EventManager.AddListener(DungeonGameTopics.DungeonGenerationRequest, GenerateNewDungeon);
		// Restores a saved map with its saved enemies as they are and republishes it.
		EventManager.AddListener<DungeonInstanceData>(DungeonGameTopics.LoadOldDungeonOldMonsters, _oldDungeon =>
		{
			dungeonInstanceData = _oldDungeon;

			dungeonToGenerate = Array.Find(dungeonConfigurator,
				x => x.DungeonGenerationSettings.dungeonName == dungeonInstanceData.currentDungeon)
				.DungeonGenerationSettings;

			EventManager.Invoke(DungeonGameTopics.DungeonMapCreationRequest, dungeonInstanceData.nodes);
		});
		// Reloads a saved map but rerolls the enemies in every room except the boss room's column.
		EventManager.AddListener<DungeonInstanceData>(DungeonGameTopics.LoadOldDungeonNewMonsters, _oldDungeon =>
		{
			dungeonInstanceData = _oldDungeon;

			dungeonToGenerate = Array.Find(dungeonConfigurator,
				x => x.DungeonGenerationSettings.dungeonName == dungeonInstanceData.currentDungeon)
				.DungeonGenerationSettings;

			// Becomes the boss room's column index plus one, the main path's length; branches may
			// reach past it. For example, a boss in column 6 gives 7.
			var chosenLevelNumber = -1;
			foreach (var node in dungeonInstanceData.nodes)
			{
				if (node.nodeType == NodeType.BossRoom)
				{
					chosenLevelNumber = node.nodeCoordinates.nodeColumnPosition + 1;
				}
			}

			// The first layout whose length matches is taken; its levelPoolLink then picks the
			// pools for the rerolled rooms.
			levelPossibilityChosen = Array.Find(dungeonToGenerate.levelsGeneration, x => x.chosenNumber == chosenLevelNumber);

			foreach (var node in dungeonInstanceData.nodes)
			{
				// Rooms in the boss room's column keep their saved enemies, which holds the boss
				// room's fixed trio.
				if (node.nodeCoordinates.nodeColumnPosition + 1 == chosenLevelNumber)
				{
					continue;
				}

				// Clearing first means a room whose pool is empty or whose roll misses ends up
				// with no enemies rather than its old ones.
				node.leftEnemy = null;
				node.midEnemy = null;
				node.rightEnemy = null;
				
				SpawnMonsters(node);
			}
			
			EventManager.Invoke(DungeonGameTopics.DungeonMapCreationRequest, dungeonInstanceData.nodes);
		});
		EventManager.AddListener<RarityCard, int>(DungeonToolTopics.CalculateReward, _monsterPoolIndex =>
		{
			// Pools are matched here by their level field, while SpawnMonsters indexes the pool
			// list by poolLevel - 1.
			var lootGenerations = dungeonToGenerate.monsterPools.Find(x => x.level == _monsterPoolIndex).lootGenerations;
			
			if (lootGenerations.Length == 0)
			{
				Debug.LogError("No LootGeneration has been set");
				return RarityCard.Common;
			}

			// Drops any leftover weights so only this pool's loot weights are summed.
			probabilities.Clear();
			probabilities.TrimExcess();
			for (var i = 0; i < lootGenerations.Length; i++)
			{
				probabilities.Add(lootGenerations[i].probability);
			}

			// A roll above weights that sum below 100 takes the last rarity, as the main path does.
			var indexValue = CalculateProbability();
			return lootGenerations[indexValue == -1 ? lootGenerations.Length - 1 : indexValue].rarity;
		});
	}
	
	/// <summary>
	/// The order matters: the main path must exist before branches pick sources from it, and row
	/// shifts run only once every room is placed.
	/// </summary>
	private void GenerateNewDungeon()
	{
		InitializeVariables();

		HandleMainNodesWay();
		HandleCrossesNodesWays();
		RandomizeNodePosition();

		InitializeMapValues();
		// Raised once the layout is final and before the nodes are sent for map creation.
		EventManager.Invoke(RoomTopics.WriteDungeonLength);
		
		EventManager.Invoke(DungeonGameTopics.DungeonMapCreationRequest, dungeonInstanceData.nodes);
	}
	
	private void InitializeVariables()
	{
		// The instance comes from whichever listener answers this request; only its nodes are
		// replaced, and its currentDungeon picks the settings.
		dungeonInstanceData = EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest);
		dungeonInstanceData.nodes = new List<LevelNode>();
		
		// A fresh list guarantees the first weighted roll of this map starts from no leftover
		// weights.
		probabilities = new List<int>();
		dungeonToGenerate = Array.Find(dungeonConfigurator,
			x => x.DungeonGenerationSettings.dungeonName == dungeonInstanceData.currentDungeon)
			.DungeonGenerationSettings;
	}

	private void InitializeMapValues()
	{
		// Rows are never shifted for nodes[0], so the entrance stays at row 0, column 0, where the
		// player starts.
		dungeonInstanceData.playerColumnPosition = 0;
		dungeonInstanceData.playerRowPosition = 0;
		dungeonInstanceData.nodes[0].discovered = true;
	}

	#region MAIN NODE WAY GENERATION

	/// <summary>
	/// Picks one main path layout by weight. A roll above weights that sum below 100 takes the
	/// last layout, so a map is always built.
	/// </summary>
	private void HandleMainNodesWay()
	{
		foreach (var mainWayPossibility in dungeonToGenerate.levelsGeneration)
		{
			probabilities.Add(mainWayPossibility.probability);
		}

		var indexValue = CalculateProbability();

		if (indexValue == -1)
		{
			indexValue = dungeonToGenerate.levelsGeneration.Length - 1;
		}

		CreateMainNodesWay(indexValue);
	}

	private void CreateMainNodesWay(int _levelPossibilityIndex)
	{
		levelPossibilityChosen = dungeonToGenerate.levelsGeneration[_levelPossibilityIndex];

		// The list starts empty here, so each main room's list index equals its column. For
		// example, chosenNumber 5 gives standard rooms in columns 0 to 3 and the boss in column 4.
		for (var i = 0; i < levelPossibilityChosen.chosenNumber - 1; ++i)
		{
			CreateGenericMainWayNode(0, i);
		}

		CreateBossNode();
	}

	/// <summary>
	/// Links the room to the previous main room by list index, which works only while main rooms
	/// are the first entries in column order.
	/// </summary>
	private void CreateGenericMainWayNode(int _row, int _column)
	{
		var newNodeCreation = new LevelNode(_row, _column)
		{
			nodeType = NodeType.Standard
		};

		dungeonInstanceData.nodes.Add(newNodeCreation);
		
		SpawnMonsters(newNodeCreation);

		if (_column - 1 < 0)
		{
			return;
		}

		// Exit lists of main rooms are created on first use, so a room may hold null until a
		// successor is added.
		if (dungeonInstanceData.nodes[_column - 1].nextLevelNodeCoordinates == null)
		{
			dungeonInstanceData.nodes[_column - 1].nextLevelNodeCoordinates = new List<NodeCoordinates>();
		}
		
		dungeonInstanceData.nodes[_column - 1].nextLevelNodeCoordinates.Add(newNodeCreation.nodeCoordinates);
	}

	private void CreateBossNode()
	{
		// This holds the boss column; minus one gives the last standard room. For example,
		// chosenNumber 5 puts the boss in column 4 and links it from nodes[3].
		var previousColumnIndex = levelPossibilityChosen.chosenNumber - 1;
		
		var bossRoom = new LevelNode(0, levelPossibilityChosen.chosenNumber - 1)
		{
			nodeType = NodeType.BossRoom
		};
		dungeonInstanceData.nodes.Add(bossRoom);

		// The boss room gets the fixed trio from the settings instead of a pool roll.
		bossRoom.leftEnemy = new PossibleEnemiesInstanceData(dungeonToGenerate.leftFinalMonster, dungeonToGenerate.dungeonName);
		bossRoom.midEnemy = new PossibleEnemiesInstanceData(dungeonToGenerate.Boss, dungeonToGenerate.dungeonName);
		bossRoom.rightEnemy = new PossibleEnemiesInstanceData(dungeonToGenerate.rightFinalMonster, dungeonToGenerate.dungeonName);
		
		if (dungeonInstanceData.nodes[previousColumnIndex - 1].nextLevelNodeCoordinates == null)
		{
			dungeonInstanceData.nodes[previousColumnIndex - 1].nextLevelNodeCoordinates = new List<NodeCoordinates>();
		}
		
		dungeonInstanceData.nodes[previousColumnIndex - 1].nextLevelNodeCoordinates.Add(bossRoom.nodeCoordinates);
	}
	#endregion //Main node way generation
	
	#region CROSS NODE WAY GENERATION
	
	/// <summary>
	/// A missed roll here means the map gets no branches at all.
	/// </summary>
	private void HandleCrossesNodesWays()
	{	
		foreach (var crossWayPossibility in dungeonToGenerate.crossesGeneration)
		{
			probabilities.Add(crossWayPossibility.probability);
		}

		var indexValue = CalculateProbability();
		if (indexValue == -1)
		{
			return;
		}

		AddCrosses(indexValue);
	}

	private void AddCrosses(int _crossPossibilityIndex)
	{
		var crossPossibilityChosen = dungeonToGenerate.crossesGeneration[_crossPossibilityIndex];

		// chosenNumber branches are attempted, each rolling its own end point.
		for (var i = 0; i < crossPossibilityChosen.chosenNumber; i++)
		{
			foreach (var endCrossPossibility in crossPossibilityChosen.endCrossPointGeneration)
			{
				probabilities.Add(endCrossPossibility.probability);
			}

			// A missed roll drops this branch alone; the next one still rolls its own.
			var indexValue = CalculateProbability();
			if (indexValue == -1)
			{
				continue;
			}

			CreateCross(crossPossibilityChosen.endCrossPointGeneration[indexValue].byEndNodeLevel);
		}
	}
	
	private void CreateCross(int _endLevel)
	{
		// The limit counts from the furthest column of any room so far, branches included. For
		// example, with the boss in column 4 and no branches yet, an end level of 2 gives a limit
		// of 5, and the branch's loot room lands in column 6.
		var lastMainNodeColumnIndex = dungeonInstanceData.nodes.Max(x => x.nodeCoordinates.nodeColumnPosition) + _endLevel - 1;

		var candidateNodeCreation = FindCandidateNode(lastMainNodeColumnIndex);
		CreateRecursiveNode(candidateNodeCreation, lastMainNodeColumnIndex);

		// Two exits means the source already had a successor before this branch; the first
		// successor's chain is pushed away from the new one.
		if (candidateNodeCreation.nextLevelNodeCoordinates.Count == 2)
		{
			MoveParallelToCrossWay(candidateNodeCreation);
		}
	}

	/// <summary>
	/// Picks a random room that can still take another exit and lies at or before the column limit.
	/// The boss room ends the dungeon and takes no exit.
	/// </summary>
	private LevelNode FindCandidateNode(int _limit)
	{
		var listOfPossibleIndexValues = new List<int>();

		#region Find Possible Source Nodes
		
		for (var i = 0; i < dungeonInstanceData.nodes.Count; ++i)
		{
			// Rooms with two exits already, and the boss room, are skipped.
			if (dungeonInstanceData.nodes[i].nodeType == NodeType.BossRoom ||
			    dungeonInstanceData.nodes[i].nextLevelNodeCoordinates != null &&
			    dungeonInstanceData.nodes[i].nextLevelNodeCoordinates.Count > 1)
			{
				continue;
			}

			// Rooms past the limit cannot start this branch.
			if (_limit < dungeonInstanceData.nodes[i].nodeCoordinates.nodeColumnPosition)
			{
				continue;
			}
			
			listOfPossibleIndexValues.Add(i);
		}
		string debug;
		if (debugMode)
		{
			debug = "The list of possible source nodes are ";
			foreach (var sourceNodeIndex in listOfPossibleIndexValues)
			{
				debug += " Node: " + dungeonInstanceData.nodes[sourceNodeIndex].nodeCoordinates.nodeRowPosition + " " +
				         dungeonInstanceData.nodes[sourceNodeIndex].nodeCoordinates.nodeColumnPosition;
			}
		}
		#endregion //Find Possible Source Nodes

		#region Filter by future possible destination possibilities

		var finalListOfPossibleIndexValues = new List<int>();
		
		foreach (var nodeCreationsIndex in listOfPossibleIndexValues)
		{
			var evaluatingNodeRow = dungeonInstanceData.nodes[nodeCreationsIndex].nodeCoordinates.nodeRowPosition;
			var evaluatingNodeColumn = dungeonInstanceData.nodes[nodeCreationsIndex].nodeCoordinates.nodeColumnPosition;

			// Keeps a source only if the next column has room to grow outward. A room below row 0
			// needs fewer than two rooms at its row or lower in that column, a room above 0 fewer
			// than two at its row or higher, and a row 0 room needs at least one of rows -1, 0 and
			// 1 free there.
			if (evaluatingNodeRow < 0 && dungeonInstanceData.nodes.FindAll(x => 
			    x.nodeCoordinates.nodeColumnPosition == evaluatingNodeColumn + 1 && x.nodeCoordinates.nodeRowPosition <= evaluatingNodeRow).Count < 2)
			{
				finalListOfPossibleIndexValues.Add(nodeCreationsIndex);
			}
			else if(evaluatingNodeRow > 0 && dungeonInstanceData.nodes.FindAll(x =>
			        x.nodeCoordinates.nodeColumnPosition == evaluatingNodeColumn + 1 && x.nodeCoordinates.nodeRowPosition >= evaluatingNodeRow).Count < 2)
			{
				finalListOfPossibleIndexValues.Add(nodeCreationsIndex);
			}
			else if(evaluatingNodeRow == 0 &&
			        (dungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == evaluatingNodeColumn + 1 && 
			                                             x.nodeCoordinates.nodeRowPosition == evaluatingNodeRow) == null ||
			         dungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == evaluatingNodeColumn + 1 && 
			                                             x.nodeCoordinates.nodeRowPosition == evaluatingNodeRow - 1) == null ||
			         dungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == evaluatingNodeColumn + 1 && 
			                                             x.nodeCoordinates.nodeRowPosition == evaluatingNodeRow + 1) == null))
			{
				finalListOfPossibleIndexValues.Add(nodeCreationsIndex);
			}
		}
		if (debugMode)
		{
			debug = "The list of possible filtered source nodes are ";
			foreach (var sourceNodeIndex in finalListOfPossibleIndexValues)
			{
				debug += " Node: " + dungeonInstanceData.nodes[sourceNodeIndex].nodeCoordinates.nodeRowPosition + " " +
				         dungeonInstanceData.nodes[sourceNodeIndex].nodeCoordinates.nodeColumnPosition;
			}
		}
		#endregion //Filter by future possible destination possibilities

		// With a single candidate no roll is made; otherwise each candidate is equally likely.
		var chosenIndex = finalListOfPossibleIndexValues.Count > 1 ? RollDice(0, finalListOfPossibleIndexValues.Count) : 0;

		return dungeonInstanceData.nodes[finalListOfPossibleIndexValues[chosenIndex]];
	}
	
	/// <summary>
	/// Grows one room per call into the next column and recurses from it. It tries, in order: the
	/// same row; one row further from 0 for rooms off row 0; then row +1 and row -1 for row 0
	/// rooms. A new room at or before the limit is Standard and extends the chain; the first one
	/// past it becomes a LootRoom and stops. If every option is taken, nothing is added and the
	/// chain ends.
	/// </summary>
	private void CreateRecursiveNode(LevelNode _sourceNode, int _columnLimit)
	{
		#region Straight
	
		if (dungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == _sourceNode.nodeCoordinates.nodeColumnPosition + 1 && x.nodeCoordinates.nodeRowPosition == _sourceNode.nodeCoordinates.nodeRowPosition) == null)
		{
			var straightNode = new LevelNode(_sourceNode.nodeCoordinates.nodeRowPosition, _sourceNode.nodeCoordinates.nodeColumnPosition + 1);
			straightNode.nextLevelNodeCoordinates = new List<NodeCoordinates>();
			
			dungeonInstanceData.nodes.Add(straightNode);
			SpawnMonsters(straightNode);

			_sourceNode.nextLevelNodeCoordinates.Add(straightNode.nodeCoordinates);

			if (debugMode)
			{
				Debug.Log("Node " + straightNode.nodeCoordinates.nodeRowPosition + " " + straightNode.nodeCoordinates.nodeColumnPosition + " created, straight\n");
			}
			// For example, with a limit of 3, a room created in column 3 recurses and the one in
			// column 4 becomes the loot room.
			if (straightNode.nodeCoordinates.nodeColumnPosition <= _columnLimit)
			{
				straightNode.nodeType = NodeType.Standard;
				
				CreateRecursiveNode(straightNode, _columnLimit);
			}
			else
			{
				straightNode.nodeType = NodeType.LootRoom;
				return;
			}
		}

		#endregion //Straight

		#region Cross Up
	
		else if (_sourceNode.nodeCoordinates.nodeRowPosition < 0 && dungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == _sourceNode.nodeCoordinates.nodeColumnPosition + 1 && x.nodeCoordinates.nodeRowPosition == _sourceNode.nodeCoordinates.nodeRowPosition - 1) == null)
		{	
			// Reached only when the straight slot is taken; a room below row 0 steps one row lower
			// so branches fan away from the main path.
			var crossUpNode = new LevelNode(_sourceNode.nodeCoordinates.nodeRowPosition -1, _sourceNode.nodeCoordinates.nodeColumnPosition + 1);
			crossUpNode.nextLevelNodeCoordinates = new List<NodeCoordinates>();
			
			dungeonInstanceData.nodes.Add(crossUpNode);
			SpawnMonsters(crossUpNode);

			_sourceNode.nextLevelNodeCoordinates.Add(crossUpNode.nodeCoordinates);

			if (debugMode)
			{
				Debug.Log("Node " + crossUpNode.nodeCoordinates.nodeRowPosition + " " + crossUpNode.nodeCoordinates.nodeColumnPosition + " created, on the right" + "\n");
			}
			if (crossUpNode.nodeCoordinates.nodeColumnPosition <= _columnLimit)
			{
				crossUpNode.nodeType = NodeType.Standard;
				
				CreateRecursiveNode(crossUpNode, _columnLimit);
			}
			else
			{
				crossUpNode.nodeType = NodeType.LootRoom;
				return;
			}
		}

		#endregion //Cross Up

		#region Cross Down

		else if (_sourceNode.nodeCoordinates.nodeRowPosition > 0 && dungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == _sourceNode.nodeCoordinates.nodeColumnPosition + 1 && x.nodeCoordinates.nodeRowPosition == _sourceNode.nodeCoordinates.nodeRowPosition + 1) == null)
		{
			// Mirrors the branch above for rooms above row 0, stepping one row higher.
			var crossDownNode = new LevelNode(_sourceNode.nodeCoordinates.nodeRowPosition + 1, _sourceNode.nodeCoordinates.nodeColumnPosition + 1);
			crossDownNode.nextLevelNodeCoordinates = new List<NodeCoordinates>();
			
			dungeonInstanceData.nodes.Add(crossDownNode);
			SpawnMonsters(crossDownNode);

			_sourceNode.nextLevelNodeCoordinates.Add(crossDownNode.nodeCoordinates);

			if (debugMode)
			{
				Debug.Log("Node " + crossDownNode.nodeCoordinates.nodeRowPosition + " " + crossDownNode.nodeCoordinates.nodeColumnPosition + " created, on the left" + "\n");
			}
			if (crossDownNode.nodeCoordinates.nodeColumnPosition <= _columnLimit)
			{
				crossDownNode.nodeType = NodeType.Standard;
				
				CreateRecursiveNode(crossDownNode, _columnLimit);
			}
			else
			{
				crossDownNode.nodeType = NodeType.LootRoom;
				return;
			}
		}

		#endregion //Cross Down

		#region Zero Zero

		else if (_sourceNode.nodeCoordinates.nodeRowPosition == 0 && dungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == _sourceNode.nodeCoordinates.nodeColumnPosition + 1 && x.nodeCoordinates.nodeRowPosition == _sourceNode.nodeCoordinates.nodeRowPosition + 1) == null)
		{
			// A row 0 room whose straight slot is taken tries row +1 first.
			var crossDownNode = new LevelNode(_sourceNode.nodeCoordinates.nodeRowPosition + 1, _sourceNode.nodeCoordinates.nodeColumnPosition + 1);
			crossDownNode.nextLevelNodeCoordinates = new List<NodeCoordinates>();
			
			dungeonInstanceData.nodes.Add(crossDownNode);
			SpawnMonsters(crossDownNode);

			_sourceNode.nextLevelNodeCoordinates.Add(crossDownNode.nodeCoordinates);

			if (debugMode)
			{
				Debug.Log("Node " + crossDownNode.nodeCoordinates.nodeRowPosition + " " + crossDownNode.nodeCoordinates.nodeColumnPosition + " created, on the left" + "\n");
			}
			if (crossDownNode.nodeCoordinates.nodeColumnPosition <= _columnLimit)
			{
				crossDownNode.nodeType = NodeType.Standard;
				
				CreateRecursiveNode(crossDownNode, _columnLimit);
			}
			else
			{
				crossDownNode.nodeType = NodeType.LootRoom;
				return;
			}
		}

		#endregion //Zero Zero

		#region Zero Two

		else if (_sourceNode.nodeCoordinates.nodeRowPosition == 0 && dungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == _sourceNode.nodeCoordinates.nodeColumnPosition + 1 && x.nodeCoordinates.nodeRowPosition == _sourceNode.nodeCoordinates.nodeRowPosition - 1) == null)
		{
			// Last option for a row 0 room, tried only when rows 0 and +1 in the next column are
			// both taken.
			var crossUpNode = new LevelNode(_sourceNode.nodeCoordinates.nodeRowPosition -1, _sourceNode.nodeCoordinates.nodeColumnPosition + 1)
			{
				nextLevelNodeCoordinates = new List<NodeCoordinates>()
			};

			dungeonInstanceData.nodes.Add(crossUpNode);
			SpawnMonsters(crossUpNode);

			_sourceNode.nextLevelNodeCoordinates.Add(crossUpNode.nodeCoordinates);

			if (debugMode)
			{
				Debug.Log("Node " + crossUpNode.nodeCoordinates.nodeRowPosition + " " + crossUpNode.nodeCoordinates.nodeColumnPosition + " created, on the right" + "\n");
			}
			if (crossUpNode.nodeCoordinates.nodeColumnPosition <= _columnLimit)
			{
				crossUpNode.nodeType = NodeType.Standard;
				
				CreateRecursiveNode(crossUpNode, _columnLimit);
			}
			else
			{
				crossUpNode.nodeType = NodeType.LootRoom;
			}
		}

		#endregion //Zero Two
	}

	/// <summary>
	/// Compares the rows of the source's two successors and shifts the first one, with everything
	/// after it, one row away from the second. For example, successors at rows 0 and 1 move the
	/// first to row -1. Equal rows or a successor not found leave the map unchanged.
	/// </summary>
	private void MoveParallelToCrossWay(LevelNode _sourceNode)
	{
		var crossWayNodeCreation1 = dungeonInstanceData.nodes.Find(x =>
			x.nodeCoordinates.nodeRowPosition == _sourceNode.nextLevelNodeCoordinates[0].nodeRowPosition && x.nodeCoordinates.nodeColumnPosition == _sourceNode.nextLevelNodeCoordinates[0].nodeColumnPosition);
		var crossWayNodeCreation2 = dungeonInstanceData.nodes.Find(x =>
			x.nodeCoordinates.nodeRowPosition == _sourceNode.nextLevelNodeCoordinates[1].nodeRowPosition && x.nodeCoordinates.nodeColumnPosition == _sourceNode.nextLevelNodeCoordinates[1].nodeColumnPosition);

		if (crossWayNodeCreation1 == null || crossWayNodeCreation2 == null)
		{
			return;
		}

		int nodeTwoRow = crossWayNodeCreation2.nodeCoordinates.nodeRowPosition;
		int moveValue;

		if (nodeTwoRow > crossWayNodeCreation1.nodeCoordinates.nodeRowPosition)
		{
			moveValue = -1;
		}
		else if (nodeTwoRow < crossWayNodeCreation1.nodeCoordinates.nodeRowPosition)
		{
			moveValue = 1;
		}
		else
		{
			return;
		}
		
		MoveEntireSourceNodeRow(crossWayNodeCreation1, moveValue);
	}
	#endregion //CROSS NODE WAY GENERATION

	#region RANDOM NODE TRANSLATIONS

	private void RandomizeNodePosition()
	{
		// Starting at 1 keeps nodes[0], the column 0 entrance, where InitializeMapValues places
		// the player.
		for (var i = 1; i < dungeonInstanceData.nodes.Count; ++i)
		{
			var node = dungeonInstanceData.nodes[i];
			// Staying put is always an option; a shift is offered only toward a free slot in the
			// same column. Each offered option is equally likely, and checks use positions already
			// changed by earlier shifts.
			var possibleMoveValues = new List<int>(){0};

			var nodeDown = dungeonInstanceData.nodes.Find(x =>
				x.nodeCoordinates.nodeRowPosition == node.nodeCoordinates.nodeRowPosition-1 && x.nodeCoordinates.nodeColumnPosition ==
				node.nodeCoordinates.nodeColumnPosition);
			var nodeUp = dungeonInstanceData.nodes.Find(x =>
				x.nodeCoordinates.nodeRowPosition == node.nodeCoordinates.nodeRowPosition+1 && x.nodeCoordinates.nodeColumnPosition ==
				node.nodeCoordinates.nodeColumnPosition);

			if (nodeDown == null)
			{
				possibleMoveValues.Add(-1);
			}

			if (nodeUp == null)
			{
				possibleMoveValues.Add(1);
			}

			var rollIndex = numberGenerator.Next(0, possibleMoveValues.Count);
			var chosenMoveValue = possibleMoveValues[rollIndex];

			if (chosenMoveValue != 0)
			{
				MoveEntireSourceNodeRow(node, chosenMoveValue);
			}
		}
	}
	
	/// <summary>
	/// Shifts the room by the given amount, then any room in the same column one row past its new
	/// position, then every room reachable through its exits, recursively. For example, moving a
	/// room from row 0 to row 1 also moves a room found at row 2 in that column.
	/// </summary>
	private void MoveEntireSourceNodeRow(LevelNode _sourceNode, int _moveValue)
	{
		var currentNode = _sourceNode;
		currentNode.nodeCoordinates.nodeRowPosition += _moveValue;
		
		var possibleNodeUp = dungeonInstanceData.nodes.Find(x =>
			x.nodeCoordinates.nodeRowPosition == currentNode.nodeCoordinates.nodeRowPosition+1*_moveValue && x.nodeCoordinates.nodeColumnPosition ==
			currentNode.nodeCoordinates.nodeColumnPosition );
		
		if (possibleNodeUp != null)
		{
			MoveEntireSourceNodeRow(possibleNodeUp, _moveValue);
		}
		
		// Rooms with no exit list or an empty one end the recursion.
		if (currentNode.nextLevelNodeCoordinates == null || currentNode.nextLevelNodeCoordinates.Count == 0)
		{
			return;
		}
		
		foreach (var nextLevelNodeCoords in currentNode.nextLevelNodeCoordinates)
		{
			var nextMove = dungeonInstanceData.nodes.Find(x =>
				x.nodeCoordinates.nodeRowPosition == nextLevelNodeCoords.nodeRowPosition && x.nodeCoordinates.nodeColumnPosition ==
				nextLevelNodeCoords.nodeColumnPosition);

			// An exit whose coordinates match no room is skipped.
			if (nextMove == null)
			{
				continue;
			}
			
			MoveEntireSourceNodeRow(nextMove, _moveValue);
		}
	}

	#endregion //RANDOM NODE TRANSLATIONS
	
	#region Probability and Tool Calculations

	/// <summary>
	/// Rolls 0 to 100 inclusive and returns the first index whose running weight total reaches the
	/// roll. For example, weights 30, 50, 20 with a roll of 45 give totals 30 then 80, so index 1.
	/// It returns -1 when the roll exceeds the total, which can happen only when the weights sum
	/// below 100.
	/// </summary>
	private int CalculateProbability()
	{
		var randomRoll = RollDice(0, 101);
		var probabilityToCheck = 0;

		for (var i = 0; i < probabilities.Count; i++)
		{
			probabilityToCheck += probabilities[i];

			if (randomRoll <= probabilityToCheck)
			{
				probabilities.Clear();
				probabilities.TrimExcess();
				return i;
			}
		}

		probabilities.Clear();
		probabilities.TrimExcess();

		return -1;
	}

	/// <summary>
	/// The upper bound is exclusive, so the defaults give 0 to 100.
	/// </summary>
	private int RollDice(int _minValue = 0, int _maxValue = 101)
	{
		return numberGenerator.Next(_minValue, _maxValue);
	}

	#endregion //Probability and Tool calculation

	#region Monster Logic

	/// <summary>
	/// Picks the pool through the layout's levelPoolLink entry for the room's column, so
	/// levelPoolLink needs an entry for every column a room can reach, branch columns past the boss
	/// included.
	/// </summary>
	private void SpawnMonsters(LevelNode _nodeCreation)
	{
		// poolLevel counts from 1: a poolLevel of 2 selects monsterPools[1].
		var monsterPool = dungeonToGenerate.monsterPools[levelPossibilityChosen.levelPoolLink[_nodeCreation.nodeCoordinates.nodeColumnPosition].poolLevel - 1];
		// With no combos configured, the room gets no new enemies and no roll is made.
		if (monsterPool.monsterComboGenerations == null || monsterPool.monsterComboGenerations.Length == 0)
		{
			if (debugMode)
			{
				Debug.Log("Monster combo at Pool Level "+ levelPossibilityChosen.levelPoolLink[_nodeCreation.nodeCoordinates.nodeColumnPosition].poolLevel + " has not been initialized\n");
			}
			return;
		}
		foreach (var monsterCombo in monsterPool.monsterComboGenerations)
		{
			probabilities.Add(monsterCombo.probability);
		}
		
		var indexValue = CalculateProbability();
		if (indexValue == -1)
		{
			if (debugMode)
			{
				Debug.Log("There was an issue with the calculation of Monster Combo , Pool level "+ levelPossibilityChosen.levelPoolLink[_nodeCreation.nodeCoordinates.nodeColumnPosition].poolLevel + " probability in the Main node way\n");
			}
			return;
		}

		// All three enemies come from the same rolled combo, tagged with this dungeon's name.
		_nodeCreation.leftEnemy = new PossibleEnemiesInstanceData(monsterPool.monsterComboGenerations[indexValue].leftMonster, dungeonToGenerate.dungeonName);
		_nodeCreation.midEnemy = new PossibleEnemiesInstanceData(monsterPool.monsterComboGenerations[indexValue].midMonster, dungeonToGenerate.dungeonName);
		_nodeCreation.rightEnemy = new PossibleEnemiesInstanceData(monsterPool.monsterComboGenerations[indexValue].rightMonster, dungeonToGenerate.dungeonName);
	}

	#endregion //Monster Logic
}
