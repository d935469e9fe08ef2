/*
 * Holds one selectable data set, tagged by the signature ManagerPlayerData matches against.
 */
using UnityEngine;

public class PlayerDataInstance : MonoBehaviour
{
	public DataToLoad dataSignature;
	public GameData gameData;
	public PlayerData playerData;
}
