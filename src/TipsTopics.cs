/*
 * One-member enum; RandomizeTip is its only topic value.
 */
using UnityEngine;

public enum TipsTopics
{
    RandomizeTip
}
