/*
 * Reloads the current level either when the 70-second clock runs out or when the bus stays off
 * road for 5 seconds, and updates both counters on screen each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class gamemanager : MonoBehaviour {
	public GameObject bus;
	movement m;
	float timeleft;
	public float timer;
	public GameObject obj;
	public GameObject checkpoint;
	private Text text;
	private Text checkpointText;
	public int timerSeconds;
	// Use this for initialization
	void Start () {
		m = bus.GetComponent<movement> ();
		timeleft = 5f;
	    timer = 70f;  
		text = obj.GetComponent<Text> ();
		text.text = timeleft.ToString ();
		checkpointText = checkpoint.GetComponent<Text> ();
		checkpointText.text = "70";
		timerSeconds = 70;
	}
	// Update is called once per frame
	void Update () {
		if (isoffroad() == false) {
			timeleft = 5;
			text.text = timeleft.ToString ();
		}

		timer -= Time.deltaTime;
		// The int cast truncates, so at a timer of 0.9 timerSeconds is 0 and the level reloads.
		timerSeconds = (int)timer;
		checkpointText.text =timerSeconds.ToString();
		if (timerSeconds <= 0) {
			Application.LoadLevel (Application.loadedLevel);
		}

		if (isoffroad () == true) {
			timeleft -= Time.deltaTime;
			text.text = ((int)timeleft).ToString ();
			if (timeleft <= 0) {
				Application.LoadLevel (Application.loadedLevel);
			}
			}

	}
	/// <summary>
	/// Reports off road only if no wheel touches a collider tagged road. A wheel in the air has a
	/// null collider and counts as off road, so a single wheel on the road is enough to reset the
	/// 5-second countdown.
	/// </summary>
	bool isoffroad() {
		WheelHit wfr;
		m.FrontRightCollider.GetGroundHit (out wfr);
		WheelHit wfl;
		m.FrontLeftCollider.GetGroundHit(out wfl);
		WheelHit wbr;
		m.BackRightCollider.GetGroundHit(out wbr);
		WheelHit wbl;
		m.BackLeftCollider.GetGroundHit(out wbl);
		if (wfr.collider == null || wfr.collider.tag != "road") {
			if (wfl.collider == null || wfl.collider.tag != "road") {
				if (wbr.collider == null || wbr.collider.tag != "road") {
					if (wbl.collider == null || wbl.collider.tag != "road") {
						return true;
					}
				}
			}
		}
		return false;
	}
}
