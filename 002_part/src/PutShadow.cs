/*
 * Adds its starting local position, as a world-space offset, to its parent's position each frame.
 * It also keeps the world rotation it had at start, so it does not turn with the parent.
 */
using UnityEngine;

public class PutShadow : MonoBehaviour {
	GameObject AirPlane;
	private Vector3 DeltaPosition;
	private Quaternion AbsoluteRotation;

	void Start () {
		AirPlane = transform.parent.gameObject;
		DeltaPosition = transform.localPosition;
		AbsoluteRotation = transform.rotation;
	}
	
	void Update () {
		transform.position = AirPlane.transform.position + DeltaPosition;
		transform.rotation = AbsoluteRotation;
	}
}
