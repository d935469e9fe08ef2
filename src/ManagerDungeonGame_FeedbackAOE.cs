/*
 * Keeps one flag telling whether the last evaluated ability has an AOE effect. EvaluateAbility
 * sets the flag and GetIsAoeRequest returns it to callers.
 */
using Package.EventManager;
using Package.EventManager.Implementation;

public class ManagerDungeonGame_FeedbackAOE : ManagerBaseClass
{
    private bool selectedAbilityIsAOE;

    protected override void AddEvents ()
    {
        base.AddEvents ();

        EventManager.AddEvent<bool> (FeedbackAOE_Topics.GetIsAoeRequest, TopicType.Function, true);
        EventManager.AddEvent<AbilityAndTrapClass.EffectClass> (FeedbackAOE_Topics.EvaluateAbility, TopicType.Event, true);
    }

    protected override void AddListeners ()
    {
        base.AddListeners ();

        EventManager.AddListener (FeedbackAOE_Topics.GetIsAoeRequest, delegate
        {
            return selectedAbilityIsAOE;
        });

        EventManager.AddListener (FeedbackAOE_Topics.EvaluateAbility, delegate (AbilityAndTrapClass.EffectClass _effectClass)
        {
            // The first top entry whose effect name contains "AOE" sets the flag true and stops
            // the scan. If none does, the flag ends false, and an empty list leaves the previous
            // value untouched.
            for (int i = 0; i < _effectClass.top.Count; i++)
            {
                if (_effectClass.top[i].logic.effect.ToString ().Contains ("AOE"))
                {
                    selectedAbilityIsAOE = true;
                    break;
                }
                else
                    selectedAbilityIsAOE = false;
            }
        });
    }
}
