/*
 * Shows the children of parentPanel one per call, in order, wrapping to the first after the last,
 * and hides the game controls until ok_button shows them again.
 */
using UnityEngine;

public class popups_menu : MonoBehaviour {

    public static popups_menu instance;


    int index;


    public Transform parentPanel;

    void Awake()
    {
        instance = this;
    }

    public void panelActive()
    {
        parentPanel.GetChild(index).gameObject.SetActive(true);

        gameUIController.instance.hideControls();

        index++;
        if(index >= parentPanel.transform.childCount)
        {
            index = 0;
        }
    }

    public void ok_button()
    {
        gameUIController.instance.showControls();
    }

	// Update is called once per frame
	void Update () {
	
	}
}
