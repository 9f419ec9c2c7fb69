/*
 * Spawns up to BalloonNum balloon prefabs at random x/z points inside a box, as children of this
 * object, spaced over the game's LimitTime minus RestTime. StartUp and GameStart switch spawning
 * off and on. GameFinish destroys the generator and, with it, its parented balloons.
 */
using UnityEngine;
using System;

public class BalloonGenerator : MonoBehaviour {
	public GameObject BalloonPrefab;
	public GameObject GameTimer;
	public int BalloonNum = 10;
	public int RestTime = 30;
	public float xRangeMax = 180.0f;
	public float xRangeMin =-430.0f;
	public float zRangeMax = 320.0f;
	public float zRangeMin =-540.0f;
	private bool InstantiateKey = true;
	private bool InstantiateKey_Sub = true;
	private int Interval;
	private int BalloonNumCounter;
	private int Counter;
	private GameTimer Class_GameTimer;
	
	
	// Use this for initialization
	void Start () {
		Class_GameTimer=this.GameTimer.GetComponent<GameTimer>();
		// This is the number of whole seconds between spawns, for example (120 - 30) / 10 = 9. It
		// must be at least 1, because Update uses it as a modulus.
		Interval=(Class_GameTimer.LimitTime-RestTime)/BalloonNum;
	}
	
	// Update is called once per frame
	void Update () {
		// Two keys make each spawn happen once per interval. InstantiateKey_Sub is cleared on
		// spawn and re-armed only one second past a multiple. So InstantiateKey is set again at
		// the next multiple, not while Counter stays on the same second.
		if (Counter % Interval == 0 && InstantiateKey_Sub) {
			InstantiateKey=true;
		}
		if (Counter % Interval == 1) {
			InstantiateKey_Sub=true;
		}

		// Counter holds whole seconds since load. It is updated after the checks above, so those
		// checks see the previous frame's value.
		Counter = (int)Time.timeSinceLevelLoad;

		if (InstantiateKey && BalloonNumCounter != BalloonNum) {
			float xRandom = UnityEngine.Random.Range(xRangeMin, xRangeMax);
			float zRandom = UnityEngine.Random.Range(zRangeMin, zRangeMax);
			Vector3 CreatePosition = new Vector3(xRandom, transform.position.y, zRandom);
			GameObject Balloon = (GameObject)Instantiate(BalloonPrefab, CreatePosition, transform.rotation);
			Balloon.transform.parent = this.gameObject.transform;
			Balloon.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			BalloonNumCounter++;
			InstantiateKey = false;
			InstantiateKey_Sub = false;
		}
	}

	void StartUp(){
		enabled=false;
	}

	void GameStart(){
		enabled=true;
	}
	
	void GameFinish(){
		Destroy(this.gameObject);
	}
}
