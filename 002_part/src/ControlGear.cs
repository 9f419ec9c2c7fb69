using UnityEngine;

public class ControlGear : MonoBehaviour
{

	public Vector3		closedAngle;
	
	public int		gearForce = 2;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		Quaternion openedQ = Quaternion.Euler(0, 0, 0);
		Quaternion closedQ = Quaternion.Euler(closedAngle);
		
		// -1 closing, 0 closed, 1 opening, 2 reset to open then switch to opening; any other value
		// does nothing.
		switch(gearForce) {
		case -1:	// Now Closing : rotation 
			// Eases with a fraction of deltaTime, so the gear approaches its target asymptotically
			// and never lands on it exactly.
			transform.localRotation = Quaternion.Slerp(transform.localRotation, closedQ, Time.deltaTime * 1.0f); 
			break;
		case 0:		// closed : do nothing
			break;
		case 1:		// Now Opening : rotation 
			transform.localRotation = Quaternion.Slerp(transform.localRotation, openedQ, Time.deltaTime * 1.0F);
			break;

		case 2:		// Close Initializing : Set
			transform.localRotation = Quaternion.identity;
			gearForce = 1;
			break;
		}
	}
}
