/*
 * On the first visit to the deck builder, sets NotFirstTime on the shared DeckBuilderData and
 * requests the deck-builder slide loop once. The topic name is built by appending the scene name,
 * and the flag is set before the loop is requested.
 */
using EventManager = Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ManagerDeckBuilder_Main : ManagerBaseClass
{
    protected override void Initialization()
    {
        base.Initialization();
        var deckBuilderData = EventManager.EventManager.Invoke<DeckBuilderData>(Topic.DeckBuilderDataReferenceRequest);
        if (!deckBuilderData.NotFirstTime)
        {
            deckBuilderData.NotFirstTime = true;
            EventManager.EventManager.Invoke<Coroutine>(LoopSlidesOneShot_Topics.PlaySlidesLoopRequest + CandidateScene.DeckBuilder.ToString());
        }
    }
}
