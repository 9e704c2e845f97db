using UnityEngine;

public class settings : MonoBehaviour 
{

	public GameObject set;

	bool isQuit = false;
	void Start () 
	{	
	
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape hides the panel only after setting() has run once.
			if(isQuit)
			{
				set.gameObject.SetActive(false);
			}
		}
	}
	public void setting()
	{
		isQuit=true;
		set.gameObject.SetActive (true);
	}
}
