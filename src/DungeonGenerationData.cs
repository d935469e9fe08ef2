/*
 * Create-menu asset that wraps a single DungeonGenerationSettings value for dungeon generation.
 */
using UnityEngine;


[CreateAssetMenu()]
public class DungeonGenerationData : ScriptableObject
{
    public DungeonGenerationSettings DungeonGenerationSettings;
}
