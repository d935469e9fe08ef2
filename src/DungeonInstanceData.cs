/*
 * Serializable snapshot of a run: current dungeon, player grid position, nodes.
 */
using System.Collections.Generic;

[System.Serializable]
public class DungeonInstanceData
{
    public DungeonName currentDungeon;
    public int playerRowPosition;
    public int playerColumnPosition;
    public List<LevelNode> nodes;
}
