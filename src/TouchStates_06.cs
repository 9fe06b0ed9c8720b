/*
 * Adapts the base input controller to a scene with flippers and a spinner. Pressing a named 3D
 * object either plays one of two flipper sounds at random and flips, adds a rotating flip, or
 * plays an interact sound. Vertical drags on DragCube drive the spinner.
 */
using UnityEngine;

public class TouchStates_06 : TouchStates
{

    public FlipperLogic _flipperLogic;
    public RotateFlipperLogic _rotateFlipperLogic;
    public SpinnerLogic SL;
    public AudioClip pinballsound1;
    public AudioClip pinballsound2;

    public override void ExtendedMouseDownClicks(GameObject clickedObj)
    {
        if (clickedObj != null)
        {
            switch (clickedObj.name)
            {
                case "FlipperBtn":
                    // Range with int arguments excludes the maximum, so rand is 0 or 1 with even
                    // odds.
                    int rand = Random.Range(0, 2);
                    if (rand == 0)
                    {
                        SoundManager.instance.PlaySingle(pinballsound1);
                    }
                    else
                    {
                        SoundManager.instance.PlaySingle(pinballsound2);
                    }
                    _flipperLogic.Flip();
                    break;
                case "RotateFlipperBtn":
                    _rotateFlipperLogic.AddFlip();
                    break;
                case "DragCube":
                    SoundManager.instance.PlayInteractSound();
                    break;
            }
        }
    }

    public override void ExtendedUpscrolling(GameObject obj, float yDifference)
    {
        if (obj.name == "DragCube")
        {
            SL.ExtendedUpscrolling(obj, yDifference);
        }
    }

    /// <summary>
    /// Forwarded whenever any scroll ends, not only a drag on DragCube.
    /// </summary>
    public override void ExtendedStopScrolling()
    {
        SL.StopScrolling();
    }

}
