using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Restarts the scene when the 70 second countdown ends, or after five seconds with no wheel
/// touching the road.
/// </summary>
public class gamemanager : MonoBehaviour {
	public GameObject bus;
	movement m;
	float timeleft;
	public float timer;
	public GameObject obj;
	public GameObject checkpoint;
	private Text text;
	private Text ct;
	public int timerSeconds;
	// Use this for initialization
	void Start () {
		m = bus.GetComponent<movement> ();
		timeleft = 5f;
	    timer = 70f;  
		text = obj.GetComponent<Text> ();
		text.text = timeleft.ToString ();
		ct = checkpoint.GetComponent<Text> ();
		ct.text = "70";
		timerSeconds = 70;
	}
	// Update is called once per frame
	void Update () {
		// Any road contact resets the off-road grace back to 5 seconds.
		if (isoffroad() == false) {
			timeleft = 5;
			text.text = timeleft.ToString ();
		}

		timer -= Time.deltaTime;
		// The cast truncates, so 0.9 shows as 0 and the reload fires as soon as the timer drops
		// below 1 second.
		timerSeconds = (int)timer;
		ct.text =timerSeconds.ToString();
		if (timerSeconds <= 0) {
			Application.LoadLevel (Application.loadedLevel);
		}

		if (isoffroad () == true) {
			timeleft -= Time.deltaTime;
			int a = (int)timeleft;
			text.text = a.ToString ();
			if (timeleft <= 0) {
				Application.LoadLevel (Application.loadedLevel);
			}
			}

	}
	/// <summary>
	/// Returns true only when all four wheels either touch nothing or touch colliders not tagged
	/// "road".
	/// </summary>
	bool isoffroad() {
		WheelHit hit;
		m.FrontRightCollider.GetGroundHit (out hit);
		WheelHit hit1;
		m.FrontLeftCollider.GetGroundHit(out hit1);
		WheelHit hit2;
		m.BackRightCollider.GetGroundHit(out hit2);
		WheelHit hit3;
		m.BackLeftCollider.GetGroundHit(out hit3);
		if (hit.collider == null || hit.collider.tag != "road") {
			if (hit1.collider == null || hit1.collider.tag != "road") {
				if (hit2.collider == null || hit2.collider.tag != "road") {
					if (hit3.collider == null || hit3.collider.tag != "road") {
						return true;
					}
				}
			}
		}
		return false;
	}
}
