using UnityEngine;

/// <summary>
/// Removes any object tagged Target that collides with this one.
/// </summary>
public class BalloonDestroyer : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision Info){
		if (Info.transform.tag == "Target") {
			Destroy(Info.gameObject);
		}
	}
}
