/*
 * Holds the overlay's canvas group and the button the resume manager rewires.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameResume : ManagerBaseClass
    {
        #region Repo
        public CanvasGroup canvasGroup;        
        public Button resumeHitbox;
    #endregion
}
