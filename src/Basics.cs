using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    
   public Transform cubeA;
   public Transform cubeB;

   void Start()
   {
        
        // Recycling off, safe mode on, and only errors are logged.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // A low-code way to execute a tween
        // Needless to say this piece of code gets executed & evaluated at the begining of the
        //  invoke time, when the scene loads
        cubeA.DOMove(new Vector3(-2,2,0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // A high-code way to execute the same and a similar tween
        DOTween.To(() => cubeB.position, 
                    x => cubeB.position = x, new Vector3(-2,2,0), 1)
                    .SetRelative().SetLoops(-1, LoopType.Yoyo);

   }

}
