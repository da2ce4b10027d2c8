/*
 * Moves the renderer to the Default sorting layer at order 9, then removes itself.
 */
using UnityEngine;

public class miletextCorrecter : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Renderer>().sortingLayerName = "Default";
        GetComponent<Renderer>().sortingOrder = 9;
        Destroy(this);
	}
}
