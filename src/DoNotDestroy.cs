/*
 * Keeps one persistent instance: a duplicate found during pre-initialization destroys its object;
 * otherwise it survives scene loads.
 */
using UnityEngine;

public class DoNotDestroy : ManagerBaseClass
{
    protected override void PreInitialization()
    {
        base.PreInitialization();

        if (FindObjectsOfType<DoNotDestroy>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
