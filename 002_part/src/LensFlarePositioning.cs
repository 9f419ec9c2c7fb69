/*
 * Each frame keeps this object 100 units from AttachedCamera along Direction, and does nothing
 * while no camera is set.
 */
using UnityEngine;

public class LensFlarePositioning : MonoBehaviour {
	public Vector3 Direction;
	public Camera AttachedCamera;

	void Update () {
		if(AttachedCamera){
			transform.position=AttachedCamera.transform.position+Direction.normalized*100.0f;
		}
	}
}
