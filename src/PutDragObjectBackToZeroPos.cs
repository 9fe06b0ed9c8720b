/*
 * Snaps the object to its parent's origin whenever a drag stops.
 */
using UnityEngine;

public class PutDragObjectBackToZeroPos : MonoBehaviour
{

    private void DragStopped()
    {
        transform.localPosition = Vector3.zero;
    }
}
