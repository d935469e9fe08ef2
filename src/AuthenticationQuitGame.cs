/*
 * Makes the button on this object quit the application, except in WebGL players, where the whole
 * object is switched off instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class AuthenticationQuitGame : MonoBehaviour
{
    
    void Awake()
    {

        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {

            gameObject.SetActive(false);
            return;

        }

        Button button = GetComponent<Button>();

        button.onClick.AddListener(delegate { Application.Quit(); });

    }

}
