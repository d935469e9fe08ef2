/*
 * Nodes of a dungeon's level grid, placed by row and column, each with a type, a discovered flag,
 * three enemy slots and links to the coordinates of next-level nodes.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelNode
{
    public NodeCoordinates nodeCoordinates;
    public bool discovered;
    public NodeType nodeType;
    public PossibleEnemiesInstanceData leftEnemy;
    public PossibleEnemiesInstanceData midEnemy;
    public PossibleEnemiesInstanceData rightEnemy;
    public List<NodeCoordinates> nextLevelNodeCoordinates;

    /// <summary>
    /// Only the coordinates are set here; every other field keeps its default until assigned.
    /// </summary>
    public LevelNode(int _nodeRow, int _nodeColumn)
    {
        nodeCoordinates = new NodeCoordinates { nodeRowPosition = _nodeRow, nodeColumnPosition = _nodeColumn };
    }
}

[System.Serializable]
public class NodeCoordinates
{
    public int nodeRowPosition;
    public int nodeColumnPosition;
}
