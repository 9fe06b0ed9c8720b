/*
 * Snaps onto dragObj's position when a drag stops, and plays the interact sound when one starts.
 */
using UnityEngine;

public class PutDragOnFollowObj : MonoBehaviour
{
    public Transform dragObj;

    private void DragStopped()
    {
        transform.position = dragObj.position;
    }

    private void DragStarted()
    {
        SoundManager.instance.PlayInteractSound();
    }
}
