using UnityEngine;

/// <summary>
/// The bigger bonus: the same spawn point, flagged by its own timeData.
/// </summary>
public class bonusscript : bonusscriptnormal {

    public new static bool timeData;

    void Update () {
        if (timeData)
        {
            timeData = false;
            spawn();
        }
    }
}
