/*
 * Drives a spinning cube that the player drags vertically. Drag input adds angular velocity to its
 * Rigidbody and tracks the scroll direction. Once the drag ends and the spin slows, a DOTween
 * tween snaps the object to a rotation aligned to half turns. AddCount and ChangeBlock, called by
 * other code, play a cycling tick sound and alternate between two collider sets. They also keep
 * the half-turn and full-circle counts that the snap uses and change which front and back block
 * pieces are shown. A reversal of direction flips the half-turn parity.
 */
using UnityEngine;
using DG.Tweening;

public class SpinnerLogic : MonoBehaviour
{
    public FlipperLogic flipperLogic;
    public Rigidbody KubusRB;
    public bool isScrolling;
    public Transform spinnerObj;
    public GameObject[] spinColliders;
    public GameObject[] spinChangeColliders;
    public GameObject[] changeBlocksBack;
    public GameObject[] changeBlocksFront;

    private int currentSound;
    private int spinColliderCounter;
    private int spinChangerCounter;
    public AudioClip[] spindCounterSounds;

    /// <summary>
    /// Holds the half-turn parity, 0 or 1, which is combined with totalCircles to choose the snap
    /// angle.
    /// </summary>
    public int currentRotNumber;
    /// <summary>
    /// Cycles from 0 to 5 and selects one of six pairings of back and front blocks in ChangeBlock.
    /// </summary>
    public int currentChangerRotNumber;
    /// <summary>
    /// StopScrolling sets this flag; FixedUpdate clears it and snaps once the spin has slowed.
    /// </summary>
    private bool needsToRotate;
    /// <summary>
    /// Counts full circles with a sign: it grows while scrolling Down and shrinks while scrolling
    /// Up, each time the parity wraps.
    /// </summary>
    public int totalCircles;


    public enum ScrollDirection
    {
        Down,
        Up
    };

    public ScrollDirection scrollDirection;

    // Use this for initialization
    void Start()
    {

    }

    public void ExtendedUpscrolling(GameObject obj, float yDifference)
    {
        // Tweens on this transform are killed only once per drag, so a snap still running cannot
        // fight the physics spin.
        if (!isScrolling)
        {
            isScrolling = true;
            transform.DOKill();
        }

        // Each scaled drag unit adds 1/30 rad/s around x, so a yDifference of 15 adds 0.5. The
        // summed velocity is then also applied as torque.
        KubusRB.angularVelocity = KubusRB.angularVelocity + new Vector3(yDifference / 30, 0, 0);
        KubusRB.AddTorque(KubusRB.angularVelocity);

        // Zero movement keeps the current direction, while a reversal toggles currentRotNumber
        // through SwitchColliders.
        if (yDifference > 0)
        {
            if (scrollDirection != ScrollDirection.Up)
            {
                scrollDirection = ScrollDirection.Up; 
                SwitchColliders();

            }
        }
        else if(yDifference < 0)
        {
            if (scrollDirection != ScrollDirection.Down)
            {
                scrollDirection = ScrollDirection.Down;
                SwitchColliders();
            }
        }
        else
        {

        }
    }

    public void StopScrolling()
    {
        isScrolling = false;
        needsToRotate = true;
    }

    private void rotateSound()
    {
        SoundManager.instance.PlaySingle(spindCounterSounds[currentSound]);
        currentSound++;
        // The index cycles through 0, 1 and 2, so spindCounterSounds needs at least three entries.
        if (currentSound > 2)
        {
            currentSound = 0;
        }
    }

    public void AddCount()
    {
        rotateSound();

        currentRotNumber++;
        spinColliderCounter++;

        // Every second call wraps the parity to 0 and counts one full circle in the current
        // direction: scrolling Down, two calls take totalCircles from 0 to 1.
        if (currentRotNumber > 1)
        {
            currentRotNumber = 0;
            if(scrollDirection == ScrollDirection.Down)
            {
                totalCircles = totalCircles+1;
            }
            else
            {
                totalCircles = totalCircles - 1;
            }

        }
        if (spinColliderCounter > 1)
        {
            spinColliderCounter = 0;
        }
        // Only the collider at spinColliderCounter stays active, and it alternates between index 0
        // and index 1 on each call.
        for (int i = 0; i < spinColliders.Length; i++)
        {
            spinColliders[i].SetActive(false);
        }
        spinColliders[spinColliderCounter].SetActive(true);

    }

    public void ChangeBlock()
    {
        rotateSound();

        spinChangerCounter++;
        currentChangerRotNumber++;
        flipperLogic.addNumberPiece();

        if (spinChangerCounter > 1)
        {
            spinChangerCounter = 0;
        }
        if(currentChangerRotNumber > 5)
        {
            currentChangerRotNumber = 0;
        }

        for (int i = 0; i < spinChangeColliders.Length; i++)
        {
            spinChangeColliders[i].SetActive(false);
        }
        spinChangeColliders[spinChangerCounter].SetActive(true);

        // The loop indexes changeBlocksFront by the length of the back array, so both arrays must
        // be the same size.
        for (int i = 0; i < changeBlocksBack.Length; i++)
        {
            changeBlocksBack[i].SetActive(false);
            changeBlocksFront[i].SetActive(false);
        }

        // The six states step the back and front pieces in turn: back 0,0,1,1,2,2 and front
        // 0,1,1,2,2,0. Each call therefore changes exactly one of the two pieces.
        switch (currentChangerRotNumber)
        {
            case 0:
                changeBlocksBack[0].SetActive(true);
                changeBlocksFront[0].SetActive(true);
                break;
            case 1:
                changeBlocksBack[0].SetActive(true);
                changeBlocksFront[1].SetActive(true);
                break;
            case 2:
                changeBlocksBack[1].SetActive(true);
                changeBlocksFront[1].SetActive(true);
                break;
            case 3:
                changeBlocksBack[1].SetActive(true);
                changeBlocksFront[2].SetActive(true);
                break;
            case 4:
                changeBlocksBack[2].SetActive(true);
                changeBlocksFront[2].SetActive(true);
                break;
            case 5:
                changeBlocksBack[2].SetActive(true);
                changeBlocksFront[0].SetActive(true);
                break;

        }
    }

    void FixedUpdate()
    {
        if (needsToRotate)
        {
            if (!isScrolling)
            {
                // Checked every physics step, the snap waits until the drag has ended and the x
                // spin has dropped below 1 rad/s.
                if (Mathf.Abs(KubusRB.angularVelocity.x) < 1)
                {
                    needsToRotate = false;
                    SetRotationTest();
                }
            }
        }
    }


    /// <summary>
    /// Stops the spin and tweens over 0.5 s to a rotation of whole circles plus the half turn given
    /// by the parity. Scrolling Down with totalCircles 2 and parity 1 gives 180 + 720 = 900 degrees
    /// on x. Up mirrors this with negative angles, and y stays at 180.
    /// </summary>
    void SetRotationTest()
    {
        spinnerObj.DOKill();
        Quaternion newRot = Quaternion.Euler(new Vector3(0, 180, 0));
        KubusRB.angularVelocity = Vector3.zero;
        switch (currentRotNumber)
        {
            case 0:
                if (scrollDirection == ScrollDirection.Down)
                {
                    newRot = Quaternion.Euler(new Vector3(360 * totalCircles, 180, 0));
                }else if(scrollDirection == ScrollDirection.Up)
                {
                    newRot = Quaternion.Euler(new Vector3(-360 * totalCircles, 180, 0));
                }
                break;
            case 1:
                if (scrollDirection == ScrollDirection.Down)
                {
                    newRot = Quaternion.Euler(new Vector3(180 + 360 * totalCircles, 180, 0));
                }else if (scrollDirection == ScrollDirection.Up)
                {
                    newRot = Quaternion.Euler(new Vector3(-180 -360 * totalCircles, 180, 0));
                }
                break;
        }

        transform.DOLocalRotateQuaternion(newRot, 0.5f);
    }

    void SwitchColliders()
    {
        if(currentRotNumber == 0)
        {
            currentRotNumber = 1;
        }else
        {
            currentRotNumber = 0;
        }
    }


}
