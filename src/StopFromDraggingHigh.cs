/*
 * In every physics step where local y exceeds height, sends DragStopped to this object's
 * components.
 */
using UnityEngine;

public class StopFromDraggingHigh : MonoBehaviour {
    public float height = 1.4f;

    void FixedUpdate () {
        if (transform.localPosition.y > height) {
            SendMessage("DragStopped");
        }
    }
}
