/*
 * Edit-mode helper that refreshes the hidden inspectorName labels of every entry in the referenced
 * CardToolEditorDatabase on each Update. Because of ExecuteInEditMode, Update runs in the editor
 * too, so labels follow enum changes while the flag is on.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ManagerCardToolEdit : MonoBehaviour
{
    [SerializeField] private bool enable;
    [SerializeField] private References references;
    
    private void Update()
    {
        // With enable off nothing is touched, so the labels keep whatever SetElementName last
        // wrote.
        if(!enable)return;
        
        // The database and each of its six arrays must be assigned. A null anywhere throws a
        // NullReferenceException, and the arrays after it are then skipped for that frame.
        for (int i = 0; i < references.cardToolDatabase.playerData.damageTypes.Length; i++)
        {
            references.cardToolDatabase.playerData.damageTypes[i].SetElementName(); 
        }
        for (int i = 0; i < references.cardToolDatabase.playerData.statsRequested.Length; i++)
        {
            references.cardToolDatabase.playerData.statsRequested[i].SetElementName(); 
        }
        
        for (int i = 0; i < references.cardToolDatabase.enemyData.damageTypes.Length; i++)
        {
            references.cardToolDatabase.enemyData.damageTypes[i].SetElementName(); 
        }
        for (int i = 0; i < references.cardToolDatabase.enemyData.statsAffectingOnPlayer.Length; i++)
        {
            references.cardToolDatabase.enemyData.statsAffectingOnPlayer[i].SetElementName(); 
        }
        
        for (int i = 0; i < references.cardToolDatabase.equipmentData.buffIcons.Length; i++)
        {
            references.cardToolDatabase.equipmentData.buffIcons[i].SetElementName(); 
        }
        for (int i = 0; i < references.cardToolDatabase.equipmentData.rarityIcons.Length; i++)
        {
            references.cardToolDatabase.equipmentData.rarityIcons[i].SetElementName(); 
        }
    }

    /// <summary>
    /// Wrapper so the database reference shows as a foldout in the Inspector.
    /// </summary>
    [System.Serializable]
    public class References
    {
        public CardToolEditorDatabase cardToolDatabase;
    }
}
