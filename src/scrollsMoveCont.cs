/*
 * Slides the toMove panel by offset with a one-second linear iTween, keeping a page index between
 * 1 and iterations so it cannot move past either end.
 */
using UnityEngine;

public class scrollsMoveCont : MonoBehaviour
{
public RectTransform toMove;
public float offset;
public int iterations = 2;
int currentIndex = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void left()
    {
        if(currentIndex > 1)
        {currentIndex--;
        toMoveI(-offset);
         }
    }
    public void right()
    {
        if(currentIndex < iterations)
        {
    currentIndex++;
    toMoveI(offset);
    
    }
    }
    void toMoveI(float value)
    {
        // The target is the current local x plus value, so a tap during a running tween starts
        // from the panel's current position.
        iTween.MoveTo(toMove.gameObject, iTween.Hash("x",toMove.localPosition.x+value, 
        "time",1.0f, "isLocal",true, "easetype",iTween.EaseType.linear));
    }
}
