/*
 * Plays sounds on drag start and release. A release marks the square as dragged, which lets its
 * ReleaseCollider check disable the spring.
 */
using UnityEngine;

public class SendDragToSquare : MonoBehaviour {
    public SquareBehaviour square;
    public AudioClip releaseClip;

    void DragStopped () {
        square.hasBeenDragged = true;
        SoundManager.instance.PlaySingle(releaseClip);
    }

    void DragStarted () {
        SoundManager.instance.PlayInteractSound();
    }
}
