/*
 * Acts as a timed splash screen: it hides the menu on wake and cycles a fill image, then after
 * eight seconds shows the menu and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class imageColor : MonoBehaviour 
{

	public Image fillImage;
	public float timeme ;
	public GameObject MainMneu;
	void Awake () 
	{
		gameObject.SetActive (true);
		MainMneu.SetActive (false);
		Time.timeScale = 1;
		timeme = 0;
	}

	void Start () 
	{
		fillImage.fillAmount = 0;
	}

	void Update () 
	{
		timeme += Time.deltaTime;
		fillImage.fillAmount += .6f * Time.deltaTime;
		if(timeme>8)
		{
			MainMneu.SetActive (true);
			gameObject.SetActive(false);
		}
		// Wraps the fill back to zero so it loops.
		if (fillImage.fillAmount >= .98f) 
		{
			fillImage.fillAmount = 0;
		}
	}
}
