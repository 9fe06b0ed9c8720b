/*
 * Each LateUpdate turns the hand IK around Z by this object's horizontal movement while it is
 * dragged, keeps the target angle inside the limits and eases the IK toward it. DragHead also adds
 * to positionToLerpTo.
 */
using UnityEngine;
using DG.Tweening;

public class DragHand : MonoBehaviour
{
    Vector3 lastPosition;

    //rotation hand values;
    public float MaxRot;
    public float minRot;
    public float rotSpeed;

    public Transform HandIk;
    public Vector3 positionToLerpTo;

    bool currentDragger;
    bool shouldLerp = true;

    void Awake()
    {
        lastPosition = transform.position;
        // positionToLerpTo holds a target in local euler angles, not a position.
        positionToLerpTo = HandIk.localEulerAngles;
    }

    private void LateUpdate()
    {
        MoveIKs();
    }

    void MoveIKs()
    {
        Vector3 change = transform.position - lastPosition;
        lastPosition = transform.position;

        // rotation move arm
        if (currentDragger)
        {
            positionToLerpTo += new Vector3(0, 0, change.x * -rotSpeed);
        }

        // A target past a limit is reset to one degree inside it, and its X and Y are dropped. For
        // example, with MaxRot 30, a target of 35 becomes (0,0,29).
        if (positionToLerpTo.z > MaxRot)
        {
            positionToLerpTo = new Vector3(0, 0, MaxRot - 1);
        }

        if (positionToLerpTo.z < minRot)
        {
            positionToLerpTo = new Vector3(0, 0, minRot + 1);
        }

        if (shouldLerp)
        {
            // A factor of deltaTime*10 closes about a sixth of the gap per frame at 60 fps.
            HandIk.localEulerAngles = Vector3.Lerp(HandIk.localEulerAngles, positionToLerpTo, Time.deltaTime * 10);
        }
    }

    void DragStarted()
    {
        currentDragger = true;
        // The target is reset to the current rotation, so turning starts from where the hand is
        // now.
        positionToLerpTo = HandIk.localEulerAngles;
    }

    void DragStopped()
    {
        currentDragger = false;
    }

}
