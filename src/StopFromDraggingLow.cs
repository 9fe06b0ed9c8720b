/*
 * Sends DragStopped to this object's components in every frame where local y is below height.
 * After each DragStarted, the first frame below soundHeight plays lowSOund once.
 */
using UnityEngine;

public class StopFromDraggingLow : MonoBehaviour {
    public AudioClip lowSOund;
    public float height = 1.4f, soundHeight;
    bool checksound;

    void Update () {
        if (checksound) {
            if (transform.localPosition.y < soundHeight) {
                checksound = false;
                SoundManager.instance.PlaySingle(lowSOund);
            }
        }
        if (transform.localPosition.y < height) {
            SendMessage("DragStopped");
        }
    }

    void DragStarted () {
        checksound = true;
    }
}
