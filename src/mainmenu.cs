/*
 * Runs the main menu flow through the main canvas, a mode selection canvas and the level selection
 * canvases, which the button handlers show one at a time. Start reveals level buttons 2 to 10
 * according to the unlock count saved in PlayerPrefs. Choosing a mode records it in PlayerPrefs,
 * and choosing a level stores its number. Game_Start then shows the loading screen and loads scene
 * "1", the same scene for every level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class mainmenu : MonoBehaviour {
	public Canvas main;
	public Canvas geoselection;
	public Canvas levelselection1;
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
	public Material[] mats;
	public GameObject tree;
	public GameObject loading;
	public Material leavesgreen;
	public Material stem;
	// Use this for initialization
	void Start () {
		// Only the mode canvas and the first level canvas are hidden here; the other level
		// canvases keep their editor state until a handler sets them.
		geoselection.gameObject.SetActive (false);
		levelselection1.gameObject.SetActive (false);
		LevelButton2.gameObject.SetActive (false);
		LevelButton3.gameObject.SetActive (false);
		LevelButton4.gameObject.SetActive (false);
		LevelButton5.gameObject.SetActive (false);
		LevelButton6.gameObject.SetActive (false);
		LevelButton7.gameObject.SetActive (false);
		LevelButton8.gameObject.SetActive (false);
		LevelButton9.gameObject.SetActive (false);
		LevelButton10.gameObject.SetActive (false);


		// GetInt returns 0 when the key is missing, which leaves buttons 2 to 10 hidden; a stored
		// 4 shows buttons 2, 3 and 4.
		level = PlayerPrefs.GetInt ("levelunlock");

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
	public void play() {
		main.gameObject.SetActive (false);
		geoselection.gameObject.SetActive (true);
		levelselection1.gameObject.SetActive (false);
		levelselection2.gameObject.SetActive (false);
		levelselection3.gameObject.SetActive (false);
	}
	public void nature() {
		// Both values stay in PlayerPrefs after this menu closes, so they outlive the scene load
		// in Game_Start.
		PlayerPrefs.SetInt ("ls1", 1);
		PlayerPrefs.SetString ("mode", "n");
		geoselection.gameObject.SetActive (false);
		levelselection1.gameObject.SetActive (true);
		levelselection2.gameObject.SetActive (false);
		levelselection3.gameObject.SetActive (false);
	}
	public void one() {
		PlayerPrefs.SetInt ("playlevel", 1);
		// The time scale is reset because WaitForSeconds in Game_Start counts scaled time; at a
		// time scale of 0 the 6-second wait would never end.
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void two() {
		PlayerPrefs.SetInt ("playlevel", 2);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void three() {
		PlayerPrefs.SetInt ("playlevel", 3);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void four() {
		PlayerPrefs.SetInt ("playlevel", 4);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void five() {
		PlayerPrefs.SetInt ("playlevel", 5);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void six() {
		PlayerPrefs.SetInt ("playlevel", 6);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void seven() {
		PlayerPrefs.SetInt ("playlevel", 7);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void eight() {
		PlayerPrefs.SetInt ("playlevel", 8);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}
	public void nine() {
		PlayerPrefs.SetInt ("playlevel", 9);
		Time.timeScale = 1;
		StartCoroutine (Game_Start ()); 
	}

	/// <summary>
	/// mainscreen and modescreen each set every canvas explicitly, so they work from whichever
	/// canvas is currently open.
	/// </summary>
	public void mainscreen() {
		main.gameObject.SetActive (true);
		geoselection.gameObject.SetActive (false);
		levelselection1.gameObject.SetActive (false);
		levelselection2.gameObject.SetActive (false);
		levelselection3.gameObject.SetActive (false);
	}
	public void modescreen() {
		main.gameObject.SetActive (false);
		geoselection.gameObject.SetActive (true);
		levelselection1.gameObject.SetActive (false);
		levelselection2.gameObject.SetActive (false);
		levelselection3.gameObject.SetActive (false);
	}
	/// <summary>
	/// Hides every canvas and shows the loading object, waits 6 seconds, hides the ad banner, then
	/// loads scene 1 asynchronously, yielding one frame at a time until the load completes.
	/// </summary>
	IEnumerator Game_Start(){
		main.gameObject.SetActive (false);
		levelselection1.gameObject.SetActive (false);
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
