/*
 * Plays this object's sound once after PlaySinked is called, and runs a splash effect for two
 * seconds. StartWaterSplash moves the object tagged WaterSurfaceSplash to the surface below a
 * point and turns its emitter on. Update turns the emitter off when the time runs out.
 */
using UnityEngine;

public class WaterSinked : MonoBehaviour {
	private bool StartSE;
	private float WaterSplashTime;
	private GameObject SplashObject;

	// Use this for initialization
	void Start () {
		// Volume stays at 0 until Update starts the sinking sound, which raises it to 1.
		GetComponent<AudioSource>().volume=0.0f;
		GetComponent<AudioSource>().loop=false;
	}

	public void PlaySinked(){
		StartSE=true;
	}
	
	public void StartWaterSplash(Vector3 pos){
		// The timer is set even when no splash object is found; StopWaterSplash then just returns.
		WaterSplashTime=2.0f;
		SplashObject=GameObject.FindWithTag("WaterSurfaceSplash");
		if (SplashObject==null)
			return;
		// Casts down from 1000 units above the point and puts the splash 0.1 above the hit. With
		// no hit, it stays 1000 units above the point.
		Vector3 position = new Vector3(pos.x, pos.y+1000.0f, pos.z);
		Ray ray = new Ray(position, -Vector3.up );
        RaycastHit hit;
        if( Physics.Raycast( ray, out hit, 10000 ) ){
			//Ground Height
			position = hit.point + new Vector3(0.0f, 0.1f, 0.0f);
        }
        SplashObject.transform.position=position;

        // maxEnergy 1 lets particles live up to one second; StopWaterSplash sets it to 0 to end
        // them.
        SplashObject.GetComponent<ParticleEmitter>().maxEnergy=1.0f;
	}
	
	void StopWaterSplash(){
		if (SplashObject==null)
			return;
        SplashObject.GetComponent<ParticleEmitter>().maxEnergy=0.0f;
	}

	// Update is called once per frame
	void Update () {
		if (StartSE) {
			GetComponent<AudioSource>().volume = 1.0f;
			GetComponent<AudioSource>().Play();
			StartSE = false;
		}
		//set the waterdrop-efect
		if (WaterSplashTime>0.0f) {
			WaterSplashTime-=Time.deltaTime;
			if (WaterSplashTime<=0)
				StopWaterSplash();
		}
	}
}
