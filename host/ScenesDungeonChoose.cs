using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Build index 7: the dungeon map (one icon per common dungeon, the paths and obstacles to the
        /// later ones, the secret dungeon), the selected dungeon, gold, travel, refresh and the
        /// first-visit tutorial.
        /// </summary>
        static void DungeonChoose()
        {
            MainCamera();
            GameObject canvas = Canvas();
            UiRepo(canvas);
            canvas.AddComponent<ManagerDungeonChooseUi>();
            SwitchSceneSmooth(canvas);
            Add<ManagerDungeonChoose_Settings>("Settings");
            Add<ManagerDungeonChoose_Database>("Database");
            Add<RepoDungeonChoose_SelectedDungeon>("SelectedDungeon", canvas).gameObject.AddComponent<ManagerDungeonChoose_SelectedDungeon>();
            Add<RepoDungeonChoose_PlayerGold>("PlayerGold", canvas).gameObject.AddComponent<ManagerDungeonChoose_PlayerGold>();
            Add<RepoDungeonChoose_LockedDungeonFeedback>("LockedDungeonFeedback", canvas).gameObject.AddComponent<ManagerDungeonChoose_LockedDungeonFeedback>();
            // This stays null until the first icon is built. The ?? below keeps the button of the
            // first common dungeon, SpidersCave, for the tutorial.
            Button first = null;
            // This order is the map order. It fixes which icon the tutorial points at and which
            // dungeons get paths and obstacles.
            DungeonName[] common = { DungeonName.SpidersCave, DungeonName.GoblinsPlain, DungeonName.DruidsForest, DungeonName.SoulsSea };
            foreach (DungeonName dungeon in common)
            {
                GameObject icon = Obj(dungeon.ToString(), canvas);
                RepoDungeonChoose_Dungeon repo = icon.AddComponent<RepoDungeonChoose_Dungeon>();
                repo.button = icon.AddComponent<Button>();
                first = first ?? repo.button;
                Set(icon.AddComponent<ManagerDungeonChoose_Dungeon>(), "dungeonName", dungeon);
            }
            // The secret dungeon is not in the common list, so it gets no path and no obstacle.
            GameObject secret = Obj(DungeonName.SecretDungeon.ToString(), canvas);
            secret.AddComponent<RepoDungeonChoose_SecretDungeon>().button = secret.AddComponent<Button>();
            Set(secret.AddComponent<ManagerDungeonChoose_SecretDungeon>(), "secretDungeonName", DungeonName.SecretDungeon);
            // A path leads to each later common dungeon; the obstacle of a dungeon stands after it,
            // on the way to the next one.
            for (int i = 0; i < common.Length; i++)
            {
                // No path leads to the first dungeon, so four common dungeons give three paths and
                // four obstacles.
                if (i > 0)
                {
                    GameObject path = Obj("PathTo" + common[i], canvas);
                    path.AddComponent<RepoDungeonChoose_Path>();
                    Set(path.AddComponent<ManagerDungeonChoose_Path>(), "pathTo", common[i]);
                }
                GameObject obstacle = Obj("Obstacle" + common[i], canvas);
                obstacle.AddComponent<RepoDungeonChoose_Obstacle>();
                // The last dungeon, SoulsSea, also gets an obstacle, though no common dungeon
                // follows it.
                Set(obstacle.AddComponent<ManagerDungeonChoose_Obstacle>(), "obstacle", common[i]);
            }
            Add<ManagerDungeonChoose_DungeonUnlock>("DungeonUnlock", canvas);
            GameObject travel = Obj("Travel", canvas);
            travel.AddComponent<RepoDungeonChoose_Travel>().travelButton = travel.AddComponent<Button>();
            travel.AddComponent<ManagerDungeonChoose_Travel>();
            Add<RepoDungeonChoose_ConfirmPanel>("ConfirmPanel", canvas).gameObject.AddComponent<ManagerDungeonChoose_ConfirmPanel>();
            Add<RepoDungeonChoose_Refresh>("Refresh", canvas).gameObject.AddComponent<ManagerDungeonChoose_Refresh>();
            GameObject hand = Obj("Hand", canvas);
            // The hand reuses the Inn's repo and manager.
            hand.AddComponent<RepoInn_Hand>();
            hand.AddComponent<ManagerInn_Hand>();
            Pair<Repo_Tutorial, Manager_Tutorial>("Tutorial", canvas);
            GameObject tutorial = Obj("DungeonChooseTutorial", canvas);
            // This would be null if the common list were empty.
            tutorial.AddComponent<RepoDungeonChoose_Tutorial>().firstDungeonButton = first;
            tutorial.AddComponent<ManagerDungeonChoose_Tutorial>();
            SwitchButton("ToInn", canvas, SceneName.Inn);
            Escape(SceneName.DungeonChoose);
        }
    }
}
