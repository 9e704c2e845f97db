/*
 * Loads scene index 1 after six seconds, with the fill image cycling from one second on.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingscript : MonoBehaviour {

	public Image circleimg;
	public float timeme ;
	bool levelload;

	void Awake () 
	{
		Time.timeScale = 1;
		timeme= 0;
	}

	void Start () 
	{
		circleimg.fillAmount = 0;
	}

	void Update () 
	{
		timeme +=Time.deltaTime;
		if(timeme >= 6f && !levelload)
		{
			// Set before loading so later frames never load again.
			levelload = true;
			Application.LoadLevel (1);
		}
		if(timeme >= 1f)
		{
			circleimg.fillAmount += .6f * Time.deltaTime;
		}
		if(circleimg.fillAmount >= .98f)
		{
			circleimg.fillAmount= 0;
		}
	}
}
