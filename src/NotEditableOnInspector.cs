using UnityEngine;

/// <summary>
/// An extended attribute for variables exclusively.
/// </summary>
/// <remarks>
/// This attribute makes a variable NOT editable on the editor
/// </remarks>
public class NotEditableOnInspector : PropertyAttribute  
{

}
