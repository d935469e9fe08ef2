/*
 * Shows a counter that starts at 20 and, despite the IncreaseCounter topic name, drops by one each
 * time that topic is invoked.
 */
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager;
using Package.EventManager.Implementation;

public class ManagerDungeonGame_DeckCounter : ManagerBaseClass
{
    public Text counterText;
    private byte counter = 20;

    protected override void AddEvents ()
    {
        base.AddEvents ();

        EventManager.AddEvent (DeckCounterTopics.IncreaseCounter, true);
    }

    protected override void AddListeners ()
    {
        base.AddListeners ();

        EventManager.AddListener (DeckCounterTopics.IncreaseCounter, WriteCounterText);
    }

    void WriteCounterText ()
    {
        // After 0 the counter wraps to 17, so it reads 19, 18, … 0, 17, 16.
        counter = counter == 0 ? (byte)17 : (byte)(counter - 1);
        counterText.text = counter.ToString ();
    }
}
