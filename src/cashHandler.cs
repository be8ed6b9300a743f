/*
 * Keeps a session cash total on a static instance, shows it in a text field, and passes totals on
 * to playerPrefz.addCash for storage.
 */
using UnityEngine;
using UnityEngine.UI;
public class cashHandler : MonoBehaviour {

	public static cashHandler instance;

	public Text myCash;

	[HideInInspector]
	public int thisSessionCash;

	 bool once;
	 
	void Awake() {
		instance = this;
		refresh();
	}

	void refresh () {
		myCash.text = "" + thisSessionCash;
	}
	void Start () {
	}
	public void addCash(int cash) {
		thisSessionCash+=cash;
		refresh();
	}
	public void addAllCash() {
		playerPrefz.addCash (thisSessionCash);
	}

	public void addAllCash(int cash)
	{
		playerPrefz.addCash (cash);
	}

	void FixedUpdate() {
	}
}
