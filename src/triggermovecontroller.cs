using UnityEngine;

public class triggermovecontroller : MonoBehaviour {
	public moveobjcontroller moveobj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Platform runs only while the player stands in the trigger and freezes where it is when they
	/// leave.
	/// </summary>
	public void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			moveobj.move = true;

		}
	}

	public void OnTriggerExit(Collider col){
		if (col.tag == "Player") {
			moveobj.move = false;

		}
	}
}
