using UnityEngine;
using UnityEngine.UI;

public class ScoreTextEnlarge : MonoBehaviour {
    Text txt;
    public float val;
    public bool activatechange;
	// Use this for initialization
	void Start () {
        txt = GetComponent<Text>();	
	}
	
	// Update is called once per frame
	void Update () {
        // An animation sets val; while activatechange holds, it is applied as the font size.
        if (activatechange)
        {
            txt.fontSize = (int)val;
        }
	}
}
