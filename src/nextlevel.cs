/*
 * When the Player enters this trigger, it saves the highest level reached for the current mode in
 * PlayerPrefs, shows ads and the level-complete object, then pauses play. The saved "mode" string
 * decides which key holds progress: "n", "s" and "d" each use their own unlock key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class nextlevel: MonoBehaviour {
	public int levelunlock;
	public GameObject StageOneObject;
	public GameObject bus;
	public GameObject levelcomp;

	/// <summary>
	/// Stops the ads inside the mode branches from showing again on this instance.
	/// </summary>
	bool isadshow=false;
	// Use this for initialization
	void Start () {
	
	}
	


	void OnTriggerEnter(Collider other){
		// Any other mode value skips the unlock and level-complete steps but still reaches the
		// pause below.
		if (other.gameObject.tag == "Player"&&PlayerPrefs.GetString("mode")=="n") {
			// With levelunlock 5 and a stored 3, the stored value becomes 5, while a stored 7
			// stays 7, so progress never moves back.
			if (levelunlock>PlayerPrefs.GetInt("levelunlock")) {
				PlayerPrefs.SetInt ("levelunlock", levelunlock);
			}
			if (isadshow==false) {
				AdsManager.SharedObject ().ShowBanner ();
				AdsManager.SharedObject ().ShowAdmobInterstitial ();
				isadshow = true;
			}
			levelcomp.gameObject.SetActive (true);
		} 
		if (other.gameObject.tag == "Player"&&PlayerPrefs.GetString("mode")=="s") {
			if (levelunlock>PlayerPrefs.GetInt("levelunlock2")) {
				PlayerPrefs.SetInt ("levelunlock2", levelunlock);
			}
			if (isadshow==false) {
				AdsManager.SharedObject ().ShowBanner ();
				AdsManager.SharedObject ().ShowAdmobInterstitial ();
				isadshow = true;
			}
			levelcomp.gameObject.SetActive (true);
		}
		if (other.gameObject.tag == "Player"&&PlayerPrefs.GetString("mode")=="d") {
			if (levelunlock>PlayerPrefs.GetInt("levelunlock3")) {
				PlayerPrefs.SetInt ("levelunlock3", levelunlock);
			}
			if (isadshow==false) {
				AdsManager.SharedObject ().ShowBanner ();
				AdsManager.SharedObject ().ShowAdmobInterstitial ();
				isadshow = true;
			}
			levelcomp.gameObject.SetActive (true);
		}
		// For the Player only, sets timeScale to 0, so play stays paused until something resets it.
		if (other.gameObject.tag == "Player") {
			AdsManager.SharedObject ().ShowBanner ();
			AdsManager.SharedObject ().ShowAdmobInterstitial ();
			Time.timeScale = 0;
		}
	}
}
