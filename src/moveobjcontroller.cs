using UnityEngine;

/// <summary>
/// Moves a kinematic-style platform back and forth along X or Z between its start position and
/// endx/endz.
/// </summary>
public class moveobjcontroller : MonoBehaviour {
	//movement
	public float startx;
	public float endx;
	public float startz;
	public float endz;
	/// <summary>
	/// Units per physics step, so speed depends on the fixed timestep (0.02 per step at 50 Hz is 1
	/// unit per second).
	/// </summary>
	float speed = 0.02f;
	float time = 0f;
	public bool move = true;
	bool movex, movez;

	// Use this for initialization
	void Start () {
		// Start always overwrites the inspector start values with the current position.
		startx = this.gameObject.transform.position.x;
		startz = this.gameObject.transform.position.z;
		// The axis is chosen once, before a swap can make an end 0.
		movex = endx != 0;
		movez = endz != 0;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate () {
		if (move)
		{
		// An end value of exactly 0 at Start disables that axis, so X takes priority and a platform
		// cannot target 0.
		if (movex)//arah x
		{
			if (startx < endx)//kiri ke kanan
			{
				if (this.gameObject.transform.position.x < endx) {

					this.gameObject.GetComponent<Rigidbody> ().MovePosition (new Vector3 (this.gameObject.transform.position.x+speed, this.gameObject.transform.position.y, this.gameObject.transform.position.z));
				} else {
					// Swapping start and end reverses direction; the overshoot of up to one step
					// is kept.
					float temp = startx;
					startx = endx;
					endx = temp;
				}
			}
			else//kanan ke kiri
			{
				if (this.gameObject.transform.position.x > endx) {

					this.gameObject.GetComponent<Rigidbody> ().MovePosition (new Vector3 (this.gameObject.transform.position.x - speed, this.gameObject.transform.position.y, this.gameObject.transform.position.z));
				} else {
					float temp = startx;
					startx = endx;
					endx = temp;
				}
			}
		}
		else if (movez)//arah z
		{
			
				// Same back-and-forth rule as X, applied along Z.
				if (startz < endz)//atas ke bawah
				{
					if (this.gameObject.transform.position.z < endz) {
						this.gameObject.GetComponent<Rigidbody> ().MovePosition (new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z + speed));
					} else {
						float temp = startz;
						startz = endz;
						endz = temp;
					}

				}
				else//bawah ke atas
				{
					if (this.gameObject.transform.position.z > endz) {
						this.gameObject.GetComponent<Rigidbody> ().MovePosition (new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - speed));
					} else {
						float temp = startz;
						startz = endz;
						endz = temp;
					}

				}

		}
		}
	}


}
