/*
 * Inspector references for the skill-point button, its counter text and highlight image.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDeckBuilderSkillPoints : MonoBehaviour
{
    public Button button;
    public Text text;
    public Image animatedImage;
}
