using Package.ElementReferenceSystem;
using UnityEngine;

// Components must inheritate from this class in order to be treated differently by custom editor on edit time
public class EditModeBaseClass : MonoBehaviour
{
    [SerializeField] protected bool enable;
    [SerializeField] protected bool debugMode;

    /// <summary>
    /// Empty by default; subclasses override it to run their edit-time logic.
    /// </summary>
    protected virtual void EditUpdate()
    {

    }

}
