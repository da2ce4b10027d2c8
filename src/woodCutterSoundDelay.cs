using UnityEngine;
using System.Collections;

/// <summary>
/// The sound of a wood-cutter obstacle: it starts after delay seconds, as rainDelaySet does for
/// rain, and is silent while deactivate is set (pause and death).
/// </summary>
public class woodCutterSoundDelay : MonoBehaviour {

    public static bool deactivate;
    public float delay;
    AudioSource sound;

    void Start () {
        sound = GetComponent<AudioSource>();
        StartCoroutine(setUpdate());
    }

    IEnumerator setUpdate()
    {
        yield return new WaitForSeconds(delay);
        sound.enabled = true;
    }

    void Update () {
        sound.mute = deactivate;
    }
}
