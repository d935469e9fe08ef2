/*
 * Creatable asset that holds one array of LanguageClass dialogue entries, grouped under a tutorial
 * field.
 */
using UnityEngine;

[CreateAssetMenu]
public class DungeonChooseDialguesScriptable : ScriptableObject
{
    [System.Serializable]
    public class TutorialDungeonChoose
    {
        public LanguageClass[] dialogues;
    }

    public TutorialDungeonChoose tutorial;
}
