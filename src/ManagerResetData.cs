/*
 * Deletes the save data when its button is clicked. It removes each file and subfolder under
 * Application.persistentDataPath, then raises PlayerDataTopics.Reinitialize so player data is set
 * up again.
 */
using System.IO;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

public class ManagerResetData : ManagerBaseClass
{
    [SerializeField] RepoResetData repoResetData;


    protected override void PreInitialization()
    {
        base.PreInitialization();
        repoResetData.button.onClick.AddListener(() =>
        {
            // Deletes every file and folder in persistentDataPath, this game's own data folder, and
            // nothing beside it.
            var persistentDataInfo = new DirectoryInfo(Application.persistentDataPath);

            var debugText = $"Path: {persistentDataInfo}\n";

            // A data path with no parent directory, such as a drive root, ends the handler before
            // anything is deleted.
            if (persistentDataInfo.Parent == null)
            {
                Debug.Log($"{debugText}Parent Directory do not exist");

                return;
            }
            var allDataPaths = persistentDataInfo.GetFiles();
            var allDataPathsDirectories = persistentDataInfo.GetDirectories();
            // An empty data folder holds no save.
            if (allDataPaths.Length + allDataPathsDirectories.Length < 1)
            {
                Debug.Log($"{debugText}There's no save to delete");

                return;
            }
            foreach (var item in allDataPaths)
            {
                item.Delete();
            }

            foreach (var item in allDataPathsDirectories)
            {
                // Delete(true) removes each folder together with its contents; without true a
                // non-empty folder throws.
                item.Delete(true);
            }
            Debug.Log(debugText + "Save data has been deleted\n");
            // Reached only when every Delete succeeded; an exception from any of them ends the
            // handler before this event.
            EventManager.Invoke(PlayerDataTopics.Reinitialize);
        });
    }
}
