using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Checkpoint trigger that refills the countdown.
/// </summary>
public class updatetime: MonoBehaviour {
	gamemanager gm;
	public GameObject obj;
	// Use this for initialization
	void Start () {
		// obj must carry a gamemanager component, otherwise gm stays null and the trigger throws.
		gm = obj.GetComponent<gamemanager> ();
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player") {
			// Resets rather than adds, so passing two checkpoints close together gives no extra
			// time.
			gm.timer = 70f;

		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
