using UnityEngine;

using Package.EventManager.Implementation;

public class AchievementManager : ManagerBaseClass {
}
