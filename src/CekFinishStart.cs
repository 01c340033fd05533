using UnityEngine;

public class CekFinishStart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter(Collider Col)
    {
        // Title-screen goal: balls reaching it are removed.
        if (Col.transform.tag == "Player")
        {
            Col.GetComponent<Ballmovementstart>().destroy();
        } 
    }
}
