/*
 * Level menu for a second mode. It reveals level buttons 2 to 10 from the unlock count saved under
 * levelunlock2, and when a level is picked it stores the number under playlevel2 and loads scene
 * "1" behind a loading screen. nature() marks this mode by writing ls1 as 2 and mode as s. The
 * other menus write these same keys with their own values, so the last mode chosen wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class menum2 : MonoBehaviour {
	public Canvas main;
	public Canvas geoselection;
	public Canvas levelselection;
	public Canvas levelselection2;
	public Canvas levelselection3;
	int level;
	public Material[] mats;
	public GameObject tree;
	public Material leaveswhite;
	public Material stem;
	public GameObject loading;
	public Button LevelButton2;
	public Button LevelButton3;
	public Button LevelButton4;
	public Button LevelButton5;
	public Button LevelButton6;
	public Button LevelButton7;
	public Button LevelButton8;
	public Button LevelButton9;
	public Button LevelButton10;
	// Use this for initialization
	void Start () {
		// Unlike mainmenu, Start hides only the level buttons and leaves the canvases in their
		// editor state.
		LevelButton2.gameObject.SetActive (false);
		LevelButton3.gameObject.SetActive (false);
		LevelButton4.gameObject.SetActive (false);
		LevelButton5.gameObject.SetActive (false);
		LevelButton6.gameObject.SetActive (false);
		LevelButton7.gameObject.SetActive (false);
		LevelButton8.gameObject.SetActive (false);
		LevelButton9.gameObject.SetActive (false);
		LevelButton10.gameObject.SetActive (false);


		// A missing key reads as 0 and keeps buttons 2 to 10 hidden; a stored 10 shows all nine.
		level = PlayerPrefs.GetInt ("levelunlock2");
		Debug.Log ("menu2 start " + level);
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
		// ls1 and mode persist across the scene load, so they remain set after this menu is gone.
		PlayerPrefs.SetInt ("ls1", 2);
		PlayerPrefs.SetString ("mode", "s");
		geoselection.gameObject.SetActive (false);
		levelselection.gameObject.SetActive (true);
		levelselection2.gameObject.SetActive (false);
		levelselection3.gameObject.SetActive (false);
	}
	public void one() {
		PlayerPrefs.SetInt ("playlevel2", 1);
		// The time scale must be 1 before Game_Start runs, because its 6-second WaitForSeconds
		// uses scaled time and would not finish at a scale of 0.
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void two() {
		PlayerPrefs.SetInt ("playlevel2", 2);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void three() {
		PlayerPrefs.SetInt ("playlevel2", 3);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void four() {
		PlayerPrefs.SetInt ("playlevel2", 4);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void five() {
		PlayerPrefs.SetInt ("playlevel2", 5);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void six() {
		PlayerPrefs.SetInt ("playlevel2", 6);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void seven() {
		PlayerPrefs.SetInt ("playlevel2", 7);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void eight() {
		PlayerPrefs.SetInt ("playlevel2", 8);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void nine() {
		PlayerPrefs.SetInt ("playlevel2", 9);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	/// <summary>
	/// Shows only the loading object, waits 6 seconds, hides the ad banner and loads scene 1,
	/// polling isDone once per frame until the load finishes.
	/// </summary>
	IEnumerator Game_Start(){
		main.gameObject.SetActive (false);
		levelselection.gameObject.SetActive (false);
		levelselection2.gameObject.SetActive (false);
		levelselection3.gameObject.SetActive (false);
		geoselection.gameObject.SetActive (false);
		loading.gameObject.SetActive (true);

		yield return new WaitForSeconds (6);
		AdsManager.SharedObject ().HideBanner ();
		AsyncOperation async = Application.LoadLevelAsync("1");
		while (!async.isDone)
		{
			yield return null;
		}
	}
}
