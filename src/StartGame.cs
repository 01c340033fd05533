/*
 * Button handler that loads the ChooseLevel scene and may show the assigned loading panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour {
	public GameObject panelloading;

	public void startgame() {
		SceneManager.LoadScene ("ChooseLevel");
		if (Application.isLoadingLevel && panelloading) {
			panelloading.SetActive (true);
		}
	}
}
