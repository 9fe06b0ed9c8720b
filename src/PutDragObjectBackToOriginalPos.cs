/*
 * Moves the object back to the world position it had at DragStarted whenever DragStopped runs.
 */
using UnityEngine;

public class PutDragObjectBackToOriginalPos : MonoBehaviour
{
    Vector3 originalPos;
    void DragStarted()
    {
        originalPos = transform.position;
    }

    void DragStopped()
    {
        transform.position = originalPos;
    }

}
