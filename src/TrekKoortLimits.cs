/*
 * Holds the trekKoort at its limits. On each physics step where its local height is below
 * lowHeight or above highHeight, DragStopped stops followyPos lerping and hooks its SpringJoint2D
 * to lowObj or highObj. DragStarted points the joint back at the trekKoort's own Rigidbody2D,
 * turns the lerp back on and plays the interact sound.
 */
using System.Collections;
using UnityEngine;

public class TrekKoortLimits : MonoBehaviour
{
    public Rigidbody2D highObj;
    public Rigidbody2D lowObj;
    public Transform trekKoort;

    public float lowHeight = 1.4f;
    public float highHeight = 1.4f;

    bool low;
    bool high;

    public FollowYPosStatic followyPos;

    private void FixedUpdate()
    {
        if (trekKoort.localPosition.y < lowHeight)
        {
            low = true;
            DragStopped();
        }

        if (trekKoort.localPosition.y > highHeight)
        {
            high = true;
            DragStopped();
        }
    }

    void DragStopped()
    {
        followyPos.shouldLerp = false;
        if (low)
        {
            trekKoort.GetComponent<SpringJoint2D>().connectedBody = lowObj;
        }
        else if (high)
        {
            trekKoort.GetComponent<SpringJoint2D>().connectedBody = highObj;
        }
        else
        {
            // Started by its string name, so renaming PutTransformBack breaks this call.
            StartCoroutine("PutTransformBack");
        }
        // Clearing both flags makes each call decide from that step's height alone.
        low = false;
        high = false;
    }

    void DragStarted()
    {
        trekKoort.GetComponent<SpringJoint2D>().connectedBody = trekKoort.GetComponent<Rigidbody2D>();
        followyPos.shouldLerp = true;
        SoundManager.instance.PlayInteractSound();
    }

    IEnumerator PutTransformBack()
    {
        yield return new WaitForSeconds(0.3f);
        transform.position = followyPos.transform.position;
    }
}
