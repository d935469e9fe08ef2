/*
 * Shows a random entry of tips in a text field at preinitialization, and again whenever the
 * RandomizeTip topic is invoked.
 */
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager;
using Package.EventManager.Implementation;

public class ManagerTips : ManagerBaseClass
{
    [TextArea]
    public string[] tips;

    [SerializeField]  private RepoTips repo;
    [System.Serializable] protected class RepoTips
    {
        public Text tipsText;
    }

    protected override void PreInitialization ()
    {
        base.PreInitialization ();

        // A missing text field is logged and no tip is shown.
        if (repo.tipsText == null)
        {
            Debug.LogError ("TipsText is null" + "\n");
            return;
        }
        
        // Random.Range with ints excludes the upper bound, so five tips give an index from 0 to 4.
        repo.tipsText.text = tips[Random.Range (0, tips.Length)];
    }

    protected override void AddEvents ()
    {
        base.AddEvents ();

        EventManager.AddEvent (TipsTopics.RandomizeTip, true);
    }

    protected override void AddListeners ()
    {
        base.AddListeners ();

        EventManager.AddListener (TipsTopics.RandomizeTip, RandomizeTips);
    }

    void RandomizeTips ()
    {
        repo.tipsText.text = tips[Random.Range (0, tips.Length)];
    }
}
