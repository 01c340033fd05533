/*
 * Enables a level-select button only if PlayerPrefs holds a key equal to the button's object name.
 * Level1 is created first, so a button named Level1 is always unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonChooseLevelController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerPrefs.HasKey("Level1"))
            PlayerPrefs.SetFloat("Level1", 0);
        if (PlayerPrefs.HasKey(transform.name))
            GetComponent<Button>().interactable = true;
        else
            GetComponent<Button>().interactable = false;
    }


}
