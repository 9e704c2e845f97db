/*
 * Shows one of three panels at a time from the Escape key and UI buttons, with the bool flags
 * tracking which panel is open. Escape opens the quit panel when nothing is open and otherwise
 * closes whichever panel is open, while setting() and help() switch panels directly and close the
 * rest.
 */
using UnityEngine;

public class escape : MonoBehaviour {
	private bool isQuit;
	private bool ishelp;
	private bool issetting;
	public GameObject quitpanal;
	public GameObject set;
	public GameObject helpPanel;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		////////////////Escape Call////////////////
		if (Input.GetKeyDown (KeyCode.Escape) && ishelp == false && issetting == false && isQuit == false) {
			// Only one branch runs per press, so a single Escape closes the open panel instead of
			// also reopening the quit panel.
			isQuit = true;
			quitpanal.gameObject.SetActive (true);
		} else if (Input.GetKeyDown (KeyCode.Escape) && isQuit == true && ishelp == false && issetting == false) {
			isQuit = false;
			quitpanal.gameObject.SetActive (false);
		} else if (Input.GetKeyDown (KeyCode.Escape) && ishelp == true) {
			ishelp = false;
			helpPanel.gameObject.SetActive (false);
		} else if (Input.GetKeyDown (KeyCode.Escape) && issetting == true) {
			issetting = false;
			set.gameObject.SetActive (false);
		}
	}
	public void quit() {
		Application.Quit ();
	}
	public void noquit() {
		isQuit = false;
		quitpanal.gameObject.SetActive (false);
	}
	public void setting() {
		issetting = true;
		ishelp = false;
		isQuit = false;
		set.gameObject.SetActive (true);
		helpPanel.gameObject.SetActive (false);
		quitpanal.gameObject.SetActive (false);
	}
	public void help() {
		ishelp = true;
		issetting = false;
		isQuit = false;
		set.gameObject.SetActive (false);
		helpPanel.gameObject.SetActive (true);
		quitpanal.gameObject.SetActive (false);
	}

}
