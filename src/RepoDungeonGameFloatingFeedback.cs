/*
 * Inspector references for floating feedback: the prefab instantiated when no pooled entry is
 * free, and the pool list that grows with each new instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameFloatingFeedback : MonoBehaviour
{
    public GameObject floatingPrefab;
    public List<FloatingTextInstanceData> floatingPool;
}
