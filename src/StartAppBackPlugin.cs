using UnityEngine;
using StartApp;

/**
 * Use this class to request back ad
 */
public class StartAppBackPlugin : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
		StartAppWrapper.loadAd ();
	}
	
	// Update is called once per frame
	void Update () {
		// The app quits only when onBackPressed returns false for this object's name.
		if (Input.GetKeyUp (KeyCode.Escape) && !StartAppWrapper.onBackPressed(this.gameObject.name)) {
			exit();
		}
	}
	
	void exit() 
	{
		Application.Quit ();
	}
}
