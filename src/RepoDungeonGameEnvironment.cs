/*
 * Holds the environment prefabs, indexed by each DungeonName's integer value.
 */
using UnityEngine;
public class RepoDungeonGameEnvironment : MonoBehaviour
{
    public GameObject[] dungeonsEnvironment;
}
