/*
 * Two kinds of topic: Event (0) and Function (1).
 */
using UnityEngine;

public enum TopicType
{
    Event, Function
}
