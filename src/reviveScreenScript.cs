using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows playerinfo.msg on the revive screen whenever msgactive is set, then clears the flag.
/// </summary>
public class reviveScreenScript : MonoBehaviour {

    public static bool msgactive;
    public Text msgText;

    void Update () {
        if (msgactive)
        {
            msgText.text = playerinfo.msg;
            msgactive = false;
        }
    }
}
