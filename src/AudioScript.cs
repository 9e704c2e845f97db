/*
 * Keeps a sound flag that starts on and mirrors it every frame onto the attached AudioSource and
 * the two icon objects. The public methods open store pages or toggle the flag.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour 
{

	bool isAudio;

	public GameObject onIcon;
	public GameObject OFF;

	void Start () 
	{
		isAudio = true;
	}
	
	void Update () 
	{
		if(isAudio)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			onIcon.gameObject.SetActive(true);
			OFF.gameObject.SetActive(false);
		}
		else
		{
			OFF.gameObject.SetActive(true);
			onIcon.gameObject.SetActive(false);
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
	}
	public void RateGame()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}
	public void OpenDeveloperPage()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
	}

	public void  Off()
	{
		// Only flips the flag; Update applies the change on the next frame.
		isAudio = !isAudio;
	}
}
