using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serves as a display of the information related to an achievement object.
/// </summary>
public class AchievementCard : MonoBehaviour {
	/// <summary>
	/// The achievement whose information this card displays.
	/// </summary>
	public AchievementName myAchievement;
}
