/*
 * Three options for activating text: Standard, Fade and Typewriter.
 */
using UnityEngine;

public enum TextActivationTypes
{
    Standard,
    Fade, Typewriter
}
