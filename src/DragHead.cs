/*
 * Moves a puppet's body, arm IK and arm rotations from this object's vertical movement. LateUpdate
 * first keeps the head between minYPos and maxYPos and records whether it is below midPos. MoveIKs
 * then turns the frame's Y change into offsets on several lerp targets and eases the transforms
 * toward them. While this object is dragged it also turns the DragHand's target, and DragStarted
 * seeds that target from rightArmRotation.
 */
using UnityEngine;
using DG.Tweening;

public class DragHead : MonoBehaviour
{
    [Header(" ==== SCRIPTS ==== ")]
    public DragHand dragHand;

    [Header(" ==== INCREASE AMOUNTS ==== ")]
    public float armX;
    public float armY;
    /// <summary>
    /// Holds the position from the previous LateUpdate. The difference from it each frame feeds
    /// most of the lerp targets.
    /// </summary>
    Vector3 lastPosition;
    Vector3 headDifference;

    [Header(" ==== MIN MAX POS ==== ")]
    public float maxYPos;
    public float minYPos;

    [Header(" ==== TRANSFORMS ==== ")]
    public Transform armIK;
    public Transform body;
    public Transform leftArmRotation;
    public Transform rightArmRotation;
    public Transform rightArmMovement;

    [Header(" ==== LERP TO POSITIONS ==== ")]
    Vector3 bodyPositionToLerpTo;
    Vector3 headIKPositionToLerpTo;
    Vector3 armIKPositionToLerpTo;
    Vector3 rightArmRotationToLerpTo;
    Vector3 leftArmRotationToLerpTo;

    [Header(" ==== MID POINT ==== ")]
    public float midPos;

    float newHeadYPos;

    bool belowMid;
    bool currentDragger;

    public float leftArmRotAmount = 10;
    bool shouldLerp = true;

    void Awake()
    {
        lastPosition = transform.position;
        bodyPositionToLerpTo = body.position;
        armIKPositionToLerpTo = armIK.localPosition;
        rightArmRotationToLerpTo = rightArmRotation.localEulerAngles;
        leftArmRotationToLerpTo = leftArmRotation.localEulerAngles;
    }

    private void LateUpdate()
    {
        if (transform.position.y >= maxYPos)
        {
            // Pushes the head 0.1 back inside the limit, takes X from the body and sets Z to 0.
            // Unless the head is moved again, the next frame lands in the else branch.
            transform.position = new Vector3(body.position.x, maxYPos - .1f, 0);
        }
        else if (transform.position.y <= minYPos)
        {
            transform.position = new Vector3(body.position.x, minYPos + .1f, 0);
        }
        else
        {
            shouldLerp = true;
        }

        if (transform.position.y >= midPos)
        {
            belowMid = false;
        }
        else
        {
            belowMid = true;
        }

        MoveIKs();
    }

    void MoveIKs()
    {
        Vector3 change = transform.position - lastPosition;
        lastPosition = transform.position;
        // Moving up shifts the arm IK in -X by armX and up by armY per unit. For example, with
        // armX 2 and armY 1, a rise of 0.1 adds (-0.2, 0.1, 0).
        Vector3 headChange = new Vector3(change.y * -armX, change.y * armY, 0);
        armIKPositionToLerpTo += headChange;
        bodyPositionToLerpTo += new Vector3(0, change.y, 0);

        if (currentDragger)
        {
            // While dragged, a rise of 0.1 turns the hand target by 0.5 degrees around Z.
            Vector3 handChange = new Vector3(0, 0, change.y * 5);
            dragHand.positionToLerpTo += handChange;
        }

        Vector3 rotChange = new Vector3(0, 0, change.y * -leftArmRotAmount);
        leftArmRotationToLerpTo += rotChange;
        float headChangeX;

        // headChangeX comes from the head's absolute height, not the frame change. The range
        // bounds passed in depend on which side of midPos the head is.
        if (belowMid)
        {
            headChangeX = transform.position.y.Remap(midPos, minYPos, -.25f, 0);
        }
        else
        {
            headChangeX = transform.position.y.Remap(maxYPos, midPos, 0, -.25f);
        }

        Vector3 headPos = new Vector3(headChangeX, 0, 0);
        if (shouldLerp)
        {
            // The body target is a world position, while the arm targets are local. All of them
            // ease at the same rate of deltaTime*10.
            body.position = Vector3.Lerp(body.transform.position, bodyPositionToLerpTo, Time.deltaTime * 10);
            armIK.localPosition = Vector3.Lerp(armIK.localPosition, armIKPositionToLerpTo, Time.deltaTime * 10);
            leftArmRotation.localEulerAngles = Vector3.Lerp(leftArmRotation.localEulerAngles, leftArmRotationToLerpTo, Time.deltaTime * 10);
            // rightArmMovement eases toward the value computed from the head's height this frame
            // instead of an accumulated target, so it follows where the head is now.
            rightArmMovement.localPosition = Vector3.Lerp(rightArmMovement.localPosition, headPos, Time.deltaTime * 10);
        }
    }

    void DragStarted()
    {
        currentDragger = true;
        // The hand's target is seeded from rightArmRotation, not from the hand IK.
        dragHand.positionToLerpTo = rightArmRotation.localEulerAngles;
    }

    void DragStopped()
    {
        currentDragger = false;
    }

}
