/*
 * Spawns ball prefabs at the object named Start: one when the scene begins, then one every five
 * seconds.
 */
using UnityEngine;

public class StartTitleGameController : MonoBehaviour
{ 
	public GameObject BallPrefab;
	public GameObject StartPos;
	GameObject FinishPos;
	GameObject Ball;
	float time;
	public  int JumlahBola = 1;
	public static bool finish = false;
	// Use this for initialization
	void Start ()
	{
		StartPos = GameObject.Find ("Start");
		spawnBall ();
	}

	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		// JumlahBola begins at 1 and each spawn adds one, so spawning stops at 10 after nine
		// balls.
		if (time >= 5 && JumlahBola < 10) {
			spawnBall ();
			time = 0;
		}

	}

	public void spawnBall ()
	{
		Ball = Instantiate (BallPrefab, StartPos.transform.position, Quaternion.identity);
		JumlahBola ++;
	}
}
