/*
 * Plain parameter object that bundles what a card rotation needs: a scene name, a second card, a
 * parent RectTransform, a direction and sold and equipped flags. The constructor copies each
 * argument into the matching field. It is not marked Serializable, so Unity will not save it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotationCardsParameterClass
{
    public string scene;
    public GameObject secondCard;
    public RectTransform parent;
    public RotationDirection rotationDirection;
    public bool sold;
    public bool equipped;
    
    public RotationCardsParameterClass(string _scene, GameObject _secondCard, RectTransform _parent, RotationDirection _rotationDirection, bool _sold, bool _equipped)
    {
        scene = _scene;
        secondCard = _secondCard;
        parent = _parent;
        rotationDirection = _rotationDirection;
        sold = _sold;
        equipped = _equipped;
    }
}
