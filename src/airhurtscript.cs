using UnityEngine;

/// <summary>
/// The sound of an airborne obstacle, silent while deactivate is set (pause and death).
/// </summary>
public class airhurtscript : MonoBehaviour {

    public static bool deactivate;
    AudioSource sound;

    void Start () {
        sound = GetComponent<AudioSource>();
    }

    void Update () {
        sound.mute = deactivate;
    }
}
