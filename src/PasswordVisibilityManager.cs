/*
 * Switches an InputField between plain and masked text. Each method sets the content type,
 * disables and re-enables the field, and reassigns its own text so the display refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PasswordVisibilityManager : MonoBehaviour
{
    [SerializeField] private InputField field;

    #region Custom
    public void ShowPassword()
    {
        field.contentType = InputField.ContentType.Standard;
        field.enabled = false;
        field.enabled = true;
        field.text = field.text;
    }

    public void HidePassword()
    {
        field.contentType = InputField.ContentType.Password;
        field.enabled = false;
        field.enabled = true;
        field.text = field.text;
    }
    #endregion
}
