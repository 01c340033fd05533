using UnityEngine;

public class StartNav : MonoBehaviour {
	// Use this for initialization
	public GameObject panelpp;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows or hides the panel assigned to panelpp; both calls assume it is assigned.
	/// </summary>
	public void showpp() {
		panelpp.SetActive (true);
	}

	public void closepp() {
		panelpp.SetActive (false);
	}
}
