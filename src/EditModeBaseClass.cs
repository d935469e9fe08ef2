using UnityEngine;

// Components must inheritate from this class in order to run EditUpdate, when enabled, on every editor frame outside play mode
public class EditModeBaseClass : MonoBehaviour
{
    [SerializeField] protected bool enable;
    [SerializeField] protected bool debugMode;

    private void Update()
    {
        if (enable && !Application.isPlaying) EditUpdate();
    }

    /// <summary>
    /// Empty by default; subclasses override it to run their edit-time logic.
    /// </summary>
    protected virtual void EditUpdate()
    {

    }

}
