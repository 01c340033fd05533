/*
 * Shows or hides an exit confirmation box, and quits the application on yes.
 */
using UnityEngine;

public class messageboxexit : MonoBehaviour {

	public GameObject messagebox;
	public void showmessagebox()
	{
		messagebox.SetActive(true);
	}

	public void answeryes()
	{
		Application.Quit();
	}

	public void answerno()
	{
		messagebox.SetActive(false);
	}
}
