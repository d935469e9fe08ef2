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
            // Deletes every file and folder in the parent of persistentDataPath, including the
            // persistentDataPath folder itself.
            var persistenDataInfo = new DirectoryInfo(Application.persistentDataPath);

            var debugText = $"Path: {persistenDataInfo.Parent}\n";

            if (persistenDataInfo.Parent == null)
            {
                Debug.Log($"{debugText}Parent Directory do not exist");

                return;
            }
            var allDataPaths = persistenDataInfo.Parent.GetFiles();
            var allDataPathsDirectories = persistenDataInfo.Parent.GetDirectories();
            // The persistentDataPath folder is one of these entries, so fewer than two entries is
            // treated as no save.
            if (allDataPaths.Length + allDataPathsDirectories.Length < 2)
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
                item.Delete(true);
            }
            Debug.Log(debugText + "Save data has been deleted\n");
            // Raised only after everything has been deleted.
            EventManager.Invoke(PlayerDataTopics.Reinitialize);
        });
    }
}
