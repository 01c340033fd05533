using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public GameObject panelloading;
	
	// Update is called once per frame
	void Update () {
		// Shows the panel only while a load is in progress that ChooseLevel started.
		if (Application.isLoadingLevel && ChooseLevel.startlvl && panelloading)
		{
			panelloading.SetActive(true);
		}
	}
}
