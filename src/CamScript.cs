using UnityEngine;

public class CamScript : MonoBehaviour {

	public Transform player;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Tracks the player on x only, 2.5 units ahead; y and z keep the camera's placed values.
		transform.position = new Vector3 (player.position.x + 2.5f, transform.position.y, transform.position.z);
	}
}
