/*
 * Shows a panel on request, and from then on Escape hides it again, since the flag stays set.
 */
using UnityEngine;

public class settings : MonoBehaviour 
{

	public GameObject set;

	bool issetting = false;
	void Start () 
	{	
	
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(issetting)
			{
				set.gameObject.SetActive(false);
			}
		}
	}
	public void setting()
	{
		issetting=true;
		set.gameObject.SetActive (true);
	}
}
