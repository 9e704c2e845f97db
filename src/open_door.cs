/*
 * Eases this object's local Y rotation toward the open or closed angle each frame, and lets the
 * key toggle it while the player is inside the trigger.
 */
using UnityEngine;

public class open_door : MonoBehaviour {

	public float DoorCloseAngle ;
	public float DoorOpenAngle=110.0f ;
	public string defined_key ="e";
	public bool open;
	public bool enter;
	public float smooth =2.0f;

	void Update()
	{
		if(open){
			Quaternion targetOpenRotation = Quaternion.Euler(transform.localEulerAngles.x,DoorOpenAngle,transform.localEulerAngles.z);
			// Slerp by deltaTime times smooth closes a fraction of the gap each frame, about 3% at
			// 60 fps with smooth 2, so it slows near the target.
			transform.localRotation = Quaternion.Slerp(transform.localRotation,targetOpenRotation, Time.deltaTime * smooth);
		}
		if(!open){
			Quaternion targetCloseRotation = Quaternion.Euler(transform.localEulerAngles.x,DoorCloseAngle,transform.localEulerAngles.z);
			transform.localRotation = Quaternion.Slerp(transform.localRotation,targetCloseRotation, Time.deltaTime * smooth);
		}

		if (enter)
		{ 
				if(Input.GetKeyDown(defined_key))
				{	
				open=!open;
				}			
		}

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			enter = true;
		}
	}


	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			enter = false;
		}
	}
}
