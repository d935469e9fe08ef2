/*
 * Two states, On (0) and Off (1); an unset Visibility defaults to On.
 */
using UnityEngine;

public enum Visibility
{
    On, Off
}
