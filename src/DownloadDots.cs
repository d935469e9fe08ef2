using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DownloadDots : MonoBehaviour
{

    private Text dotsText;

    /// <summary>
    /// Each step waits this long, and a cycle has four steps, e.g. 2 s at 0.5.
    /// </summary>
    [SerializeField, Range(0.1f, 1.0f)]
    private float waitSeconds;

    private IEnumerator Start()
    {

        // Get the component from the very object in which this script hear is deployed
        dotsText = GetComponent<Text>();

        // Runs until the object is disabled or destroyed: text reset, then up to three dots.
        while(true)
        {

            dotsText.text = "Downloading expansion package";
            yield return new WaitForSeconds(waitSeconds);

            for (int i = 0; i < 3; i++)
            {

                dotsText.text += ".";
                yield return new WaitForSeconds(waitSeconds);

            }

            yield return null;

        }
       
    }

}
