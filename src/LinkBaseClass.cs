/*
 * Serializable generic holders for one or two reference-type fields, which concrete subclasses
 * such as References can expose.
 */
using DG.Tweening;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LinkBaseClass<A> where A : class
{
    public A firstVariable;
}
[System.Serializable]
public class LinkBaseClass<A, B> where A : class where B : class
{
    public A firstVariable;
    public B secondVariable;
}
