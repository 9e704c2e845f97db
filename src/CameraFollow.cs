/*
 * Keeps the camera behind and above one of several targets, smoothing only its yaw and height each
 * frame, and lets a caller step to the next target with change().
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Transform[] target;
	private Transform currentTarget;
	private int index;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	// Use this for initialization
	void Start () {
		currentTarget = target[0];
	}
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// The index runs 1, 2, 3 and is then set to -1, so the next call reads entry 0; target must
	/// therefore hold at least four entries.
	/// </summary>
	public void change() {
		index = index + 1;
		currentTarget = target [index];
		if (index > 2) {
			index = -1;
		}
	}
	void LateUpdate () {
		if (!currentTarget)
			return;
		float wantedRotationAngle = currentTarget.eulerAngles.y;
		float wantedHeight = currentTarget.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// With rotationDamping 3 at 0.02 s per frame, t is 0.06, so the yaw closes 6% of the
		// remaining gap each frame.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion rotation = Quaternion.Euler (0, currentRotationAngle, 0);
		// Only yaw and height are smoothed; the horizontal position snaps to distance behind the
		// smoothed yaw every frame.
		transform.position = currentTarget.position;
		transform.position -= rotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		transform.LookAt (currentTarget);
	}
}
