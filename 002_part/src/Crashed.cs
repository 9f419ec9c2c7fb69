using UnityEngine;

public class Crashed : MonoBehaviour
{

	private bool isCrash;
	// Use this for initialization
	void Start ()
	{
		this.GetComponent<AudioSource>().volume = 0.0f;
		this.GetComponent<AudioSource>().loop = false;
	}

	public void PlayCrashed()
	{
		// Play happens in Update, so repeated calls within one frame play the sound only once.
		isCrash = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isCrash) {
			this.GetComponent<AudioSource>().volume = 1.0f;
			this.GetComponent<AudioSource>().Play();
			isCrash = false;
		}
	}
}
