/*
 * From DragStarted to DragStopped, the linked RotateTowards2D aims at its target with its hinge
 * disabled; afterwards, the position saved at the start is restored and the hinge comes back on.
 */
using UnityEngine;

public class DisableHingeOnDrag : MonoBehaviour
{
    public RotateTowards2D rotateObj;
    Vector3 originalPos;
    void DragStarted()
    {
        originalPos = transform.position;
        rotateObj.gettingDragged = true;
        rotateObj.DisableHingeJoint();
    }

    void DragStopped()
    {
        transform.position = originalPos;
        rotateObj.gettingDragged = false;
        rotateObj.EnableHingeJoint();
    }

}
