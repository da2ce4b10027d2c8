using UnityEngine;

/// <summary>
/// Runs the character in toward the camera after tapToPlay; GameUIController disables it once the
/// character has arrived.
/// </summary>
public class firstCharRunScript : MonoBehaviour {

    public Transform cam;
    public float speed;

    void Update () {
        transform.position = Vector2.MoveTowards(transform.position, new Vector2(cam.position.x, transform.position.y), speed * Time.deltaTime);
    }
}
