using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows on a Text component the log lines written through ConsoleDebugEvent.
/// </summary>
public class ConsoleDebug : MonoBehaviour
{
    
    private Text logText;
    /// <summary>
    /// The handler added to the static WriteLog event, removed again when this object is destroyed.
    /// </summary>
    private System.Action<string> writeLog;

    private void Awake()
    {
        
        // Get the text component on this object
        logText = GetComponent<Text>();
       
        // Header line; each log line is then appended on its own line, so the text only grows.
        logText.text = "DEBUG\n";
        
        writeLog = 
        (
            string _log) => 
        {

            logText.text += _log + "\n";

        };
        ConsoleDebugEvent.WriteLog += writeLog;

    }

    private void OnDestroy()
    {
        ConsoleDebugEvent.WriteLog -= writeLog;
    }

}
