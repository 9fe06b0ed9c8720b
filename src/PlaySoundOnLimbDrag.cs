/*
 * Plays a direction's clip when this limb moves more than 0.3 units from a reference point on
 * either axis. Checking begins one second after Start. Each clip that plays moves the reference to
 * the current position, and direction stops that clip repeating until another one fires or
 * DragStarted resets it to None. DragStopped pauses checking for one frame and then takes a new
 * reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaySoundOnLimbDrag : MonoBehaviour
{
    public enum Direction { Left, Right, Up, Down, None }

    public AudioClip dragLeft;
    public AudioClip dragRight;
    public AudioClip dragUp;
    public AudioClip dragDown;

    public Direction direction;

    bool checkPos;
    Vector3 lastPos = Vector3.zero;

    public void DragStarted()
    {
        lastPos = transform.position;
        SoundManager.instance.PlayInteractSound();
        direction = Direction.None;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        lastPos = transform.position;
        checkPos = true;
    }

    public void Update()
    {
        if (checkPos)
        {
            Vector3 change = transform.position - lastPos;
            // A negative X change plays dragRight, a positive one dragLeft, and a negative Y
            // change dragUp. The X and Y checks are separate, so both can play in one frame, and Y
            // then sets direction.
            if (change.x < -.3f)
            {
                // A null clip leaves direction and lastPos as they are, so the distance keeps
                // building up.
                if (dragRight != null && direction != Direction.Right)
                {
                    direction = Direction.Right;
                    lastPos = transform.position;
                    SoundManager.instance.PlaySingle(dragRight);
                }
            }
            else if (change.x > .3f)
            {
                if (dragLeft != null && direction != Direction.Left)
                {
                    direction = Direction.Left;
                    lastPos = transform.position;
                    SoundManager.instance.PlaySingle(dragLeft);
                }
            }

            if (change.y < -.3f)
            {
                if (dragUp != null && direction != Direction.Up)
                {
                    direction = Direction.Up;
                    lastPos = transform.position;
                    SoundManager.instance.PlaySingle(dragUp);
                }
            }
            else if (change.y > .3f)
            {
                if (dragDown != null && direction != Direction.Down)
                {
                    direction = Direction.Down;
                    lastPos = transform.position;
                    SoundManager.instance.PlaySingle(dragDown);
                }
            }
        }
    }

    void DragStopped()
    {
        // Only acts if checking was on, so a stop during the first second does not switch checking
        // on early.
        if (checkPos)
        {
            checkPos = false;
            StartCoroutine(WaitWithCheck());
        }
    }

    IEnumerator WaitWithCheck()
    {
        // Checking resumes next frame with lastPos taken at that moment, so movement before then
        // is not counted.
        yield return null;
        checkPos = true;
        lastPos = transform.position;
    }
}
