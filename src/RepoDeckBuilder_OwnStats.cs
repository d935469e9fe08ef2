/*
 * Inspector slots for the thirteen stat texts that ManagerDeckBuilder_OwnStats fills; if any one
 * is unset, it fills none of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDeckBuilder_OwnStats : MonoBehaviour
{
    public Text health;
    public Text defense;

    public Text energy;
    public Text mana;

    public Text physicalAttack;
    public Text magicAttack;

    public Text poisonAttack;
    public Text poisonDefense;

    public Text fireAttack;
    public Text fireDefense;

    public Text iceAttack;
    public Text iceDefense;

    public Text gold;
}
