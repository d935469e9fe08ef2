using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

//questo script viene assegnato a tutti i button che devono invocare un topic, ad esempio l'activation dentro a activationBox panel

public class CallEventWithoutParameters : MonoBehaviour
{
    [Space(5)] [SerializeField] [Header("Example: EnableUiInteractions")]
    string topicName;

    #region INITIALIZATION

    /// <summary>
    /// Wires a button in the inspector to a topic name with no code. The topic string must match a
    /// registered topic exactly.
    /// </summary>
    private void Awake()
    {
        var button = GetComponent<Button>();
        if (button == null)
        {
            Debug.LogError(gameObject.name + " have no button component, initialization failed\n");
            return;
        }

        // The topic name is read when the click happens, so a change made after Awake still
        // applies.
        button.onClick.AddListener(() => { EventManager.Invoke(topicName); });
    }

    #endregion
}
