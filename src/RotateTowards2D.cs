/*
 * While gettingDragged is true, turns this object around Z toward targetTransform, moving about
 * deltaTime*2.5 of the way each frame. DisableHingeJoint and EnableHingeJoint switch the body
 * between kinematic and hinged physics.
 */
using UnityEngine;

public class RotateTowards2D : MonoBehaviour
{
    public Transform targetTransform;

    public bool gettingDragged;

    HingeJoint2D HJ;
    Rigidbody2D RB;

    // Start is called before the first frame update
    void Start()
    {
        HJ = GetComponent<HingeJoint2D>();
        RB = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gettingDragged)
        {
            Vector3 dir = targetTransform.position - transform.position;
            // Atan2 gives the angle of the direction from +X. For example, a target straight above
            // yields 90, so the local X axis turns to point at it.
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2.5f);
        }
    }

    public void DisableHingeJoint()
    {
        HJ.enabled = false;
        RB.isKinematic = true;
    }

    public void EnableHingeJoint()
    {
        HJ.enabled = true;
        RB.isKinematic = false;
    }


}
