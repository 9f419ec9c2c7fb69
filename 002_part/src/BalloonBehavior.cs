/*
 * Pushes the balloon with a vertical force every physics step. When it hits an object tagged
 * Plane, it sends its score to ScoreCalculator, plays its sound, and hides and stops colliding. It
 * then removes itself 60 frames later, which leaves its AudioSource time to play.
 */
using UnityEngine;

public class BalloonBehavior : MonoBehaviour {
	public GameObject ScoreCalculator;
	public float yForce = 0.0001f;
	public int DivideFrequency = 10;
	public AudioClip SE;
	public int AddScore = 200;

	private int DestroyCounter;
	private bool DestroyFlag;
	private float yForce_Divided;	//divid the yForce from frequency
	
	void Start () {
		// This is the amount taken off yForce each step. With the defaults it is 0.0001 / 10 =
		// 0.00001.
		yForce_Divided = yForce / DivideFrequency;
		this.ScoreCalculator = GameObject.Find ("ScoreCalculator");
	}

	void Update () {
		if (DestroyFlag) {
			DestroyCounter++;
			if (DestroyCounter == 60) {
				Destroy (this.gameObject);
			}
		}
	}

	void FixedUpdate () {
		// y-axis
		yForce = yForce - yForce_Divided;
		// yForce drops by the same amount every FixedUpdate. With the defaults it reaches 0 after
		// 10 steps, then turns negative and pushes further downward each step.
		Vector3 Wind = new Vector3(0.0f, yForce, 0.0f);
		GetComponent<Rigidbody>().AddForce(Wind, ForceMode.Force);
	}
	
	void OnCollisionEnter(Collision Info){
		if (Info.transform.tag == "Plane") {
			this.ScoreCalculator.SendMessage("ScoreUpdate",AddScore);
			GetComponent<AudioSource>().Play();
			print ("ok!");
			DestroyFlag=true;
			this.gameObject.transform.GetComponent<Renderer>().enabled=false;
			this.gameObject.transform.GetComponent<Collider>().enabled=false;
		}
	}
}
