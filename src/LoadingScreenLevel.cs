using UnityEngine;

public class LoadingScreenLevel : MonoBehaviour {

	public GameObject panelloading;
	
	// Update is called once per frame
	void Update () {
		// Shows the panel only while a load triggered by a navigation action is in progress.
		if (Application.isLoadingLevel && navigation.changelevel && panelloading)
		{
			panelloading.SetActive(true);
		}
	}
}
