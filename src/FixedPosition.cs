/*
 * Pins this object every frame to a fixed local position and a 180-degree turn around Y. Anything
 * that moves or rotates it is overridden on the next frame.
 */
using UnityEngine;

public class FixedPosition : MonoBehaviour {
	
	private Quaternion rotation = Quaternion.identity;
	
	void Update () {
		gameObject.transform.localPosition = new Vector3(2.323498f, -292.1151f, -223.6158f);
		rotation.eulerAngles = new Vector3(0, -180, 0);
		gameObject.transform.localRotation = rotation;
	}
}
