/*
 * Level menu for a third mode that matches menum2 except for its keys: it reads the unlock count
 * from levelunlock3, stores the chosen level in playlevel3, and has nature() write ls1 as 3 and
 * mode as d. Start shows level buttons up to the saved unlock count. Each level handler restores
 * the time scale and starts Game_Start, which loads scene "1" behind a loading screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class menum3 : MonoBehaviour {
	public Canvas main;
	public Canvas geoselection;
	public Canvas levelselection;
	public Canvas levelselection2;
	public Canvas levelselection3;
	int level;
	public Button LevelButton2;
	public Button LevelButton3;
	public Button LevelButton4;
	public Button LevelButton5;
	public Button LevelButton6;
	public Button LevelButton7;
	public Button LevelButton8;
	public Button LevelButton9;
	public Button LevelButton10;
	public GameObject loading;
	// Use this for initialization
	void Start () {
		LevelButton2.gameObject.SetActive (false);
		LevelButton3.gameObject.SetActive (false);
		LevelButton4.gameObject.SetActive (false);
		LevelButton5.gameObject.SetActive (false);
		LevelButton6.gameObject.SetActive (false);
		LevelButton7.gameObject.SetActive (false);
		LevelButton8.gameObject.SetActive (false);
		LevelButton9.gameObject.SetActive (false);
		LevelButton10.gameObject.SetActive (false);


		// GetInt yields 0 for an absent key, so only buttons whose number is at most the stored
		// count are shown; a stored 6 reveals buttons 2 through 6.
		level = PlayerPrefs.GetInt ("levelunlock3");
		Debug.Log ("menu3 start " + level);
		if (level >= 2) {
			LevelButton2.gameObject.SetActive (true);
		}
		if (level >= 3) {
			LevelButton3.gameObject.SetActive (true);
		}
		if (level >= 4) {
			LevelButton4.gameObject.SetActive (true);
		}
		if (level >= 5) {
			LevelButton5.gameObject.SetActive (true);
		}
		if (level >= 6) {
			LevelButton6.gameObject.SetActive (true);
		}
		if (level >= 7) {
			LevelButton7.gameObject.SetActive (true);
		}
		if (level >= 8) {
			LevelButton8.gameObject.SetActive (true);
		}
		if (level >= 9) {
			LevelButton9.gameObject.SetActive (true);
		}
		if (level >= 10) {
			LevelButton10.gameObject.SetActive (true);
		}
	}

	public void nature() {
		// These keys are shared with the other menus, so choosing this mode overwrites the ls1 and
		// mode values they wrote.
		PlayerPrefs.SetInt ("ls1", 3);
		PlayerPrefs.SetString ("mode", "d");
		geoselection.gameObject.SetActive (false);
		levelselection.gameObject.SetActive (true);
		levelselection2.gameObject.SetActive (false);
		levelselection3.gameObject.SetActive (false);
	}
	public void one() {
		// The level handlers differ only in the number they store; Game_Start loads the same scene
		// for all of them.
		PlayerPrefs.SetInt ("playlevel3", 1);
		// This is needed because WaitForSeconds in Game_Start runs on scaled time; left at 0, the
		// loading wait would never end.
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void two() {
		PlayerPrefs.SetInt ("playlevel3", 2);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void three() {
		PlayerPrefs.SetInt ("playlevel3", 3);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void four() {
		PlayerPrefs.SetInt ("playlevel3", 4);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void five() {
		PlayerPrefs.SetInt ("playlevel3", 5);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void six() {
		PlayerPrefs.SetInt ("playlevel3", 6);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void seven() {
		PlayerPrefs.SetInt ("playlevel3", 7);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void eight() {
		PlayerPrefs.SetInt ("playlevel3", 8);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void nine() {
		PlayerPrefs.SetInt ("playlevel3", 9);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}

	IEnumerator Game_Start(){
		main.gameObject.SetActive (false);
		levelselection.gameObject.SetActive (false);
		levelselection2.gameObject.SetActive (false);
		levelselection3.gameObject.SetActive (false);
		geoselection.gameObject.SetActive (false);
		loading.gameObject.SetActive (true);

		// The loading object stays visible through this 6-second wait and through the asynchronous
		// load that follows.
		yield return new WaitForSeconds (6);
		AdsManager.SharedObject ().HideBanner ();
		AsyncOperation async = Application.LoadLevelAsync("1");
		while (!async.isDone)
		{
			yield return null;
		}
	}
}
