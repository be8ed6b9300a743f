/*
 * Switches between two objects by index: 0 hides both, 1 shows only DRAG_O, and 2 shows only
 * DRAG_O2.
 */
using UnityEngine;

public class GUI_EXAMPLE : MonoBehaviour
{
    public GameObject DRAG_O;
    public GameObject DRAG_O2;


	// Use this for initialization
	void Start ()
    {
		
	}
	



    /// <summary>
    /// Any other index matches no branch and leaves both objects as they were.
    /// </summary>
    public void OnGui1(int i)
    {
       //combogui
       if(i == 0)
        {
            DRAG_O.SetActive(false);
            DRAG_O2.SetActive(false);
        }
        if (i == 1)
        {
            DRAG_O.SetActive(true);
            DRAG_O2.SetActive(false);
        }
        if (i == 2)
        {
            DRAG_O.SetActive(false);
            DRAG_O2.SetActive(true);
        }
    }
}
