/*
 * Spawns pieces and drives a hinge-motor flipper. NewPiece normally re-arms InsideCubeLogic's
 * colliders and instantiates the prefab chosen by number at spawnPoint. Once checkPointHit is set,
 * it instead spawns the third prefab at spawnPoint2, enables speedZone and hides Block. A 0.15 s
 * cooldown collapses repeated spawn requests into one. Flip runs the motor forward once, and
 * Update reverses it past the rotation limit, which lets Flip run again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class FlipperLogic : MonoBehaviour
{
    public InsideCubeLogic _insideCubeLogic;
    public Vector3 standardRotation;
    public Vector3 flippedRotation;
    
    public HingeJoint2D HJ;
    JointMotor2D JM;
    bool flipped;
    
    int number;
    public GameObject[] pieces;
    public Transform spawnPoint;
    public Transform spawnPoint2;

    public Collider2D speedZone;

    private bool canCreate = true;
    public float maxMotorSpeed = 250f;

    public bool checkPointHit;
    public GameObject Block;

    void Start()
    {
        standardRotation = transform.localEulerAngles;
        JM = HJ.motor;

        NewPiece();

    }

    public void Flip()
    {
        if (!flipped)
        {
            flipped = true;
            JM.motorSpeed = maxMotorSpeed;
            HJ.motor = JM;
            HJ.useMotor = true;
        }
    }

    void Update()
    {
        // This compares the quaternion's z component, not an Euler angle.
        if (transform.localRotation.z <-0.14f)
        {
            JM.motorSpeed = -maxMotorSpeed;
            HJ.motor = JM;
            HJ.useMotor = true;
            flipped = false;
        }

    }

    void flipBack()
    {
        transform.DOLocalRotate(standardRotation, 0.3f).OnComplete(allowFlip);
    }

    void allowFlip()
    {
        flipped = false;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.CompareTag("Speler") && flipped == true)
        {
        }
    }

    public void NewPiece()
    {
        if (canCreate)
        {
            if (checkPointHit)
            {
                GameObject piece = Instantiate(pieces[2], spawnPoint2.position, Quaternion.identity);
                // canCreate is cleared before the coroutine starts, so a second NewPiece call
                // within 0.15 s, such as a Boundary hit right after a respawn, spawns nothing.
                canCreate = false;
                StartCoroutine(WaitWithNewPiece());
                piece.SetActive(true);
                speedZone.enabled = true;
                Block.SetActive(false);

            }
            else
            {
                _insideCubeLogic.EnableColliders();
                canCreate = false;
                StartCoroutine(WaitWithNewPiece());
                GameObject piece = Instantiate(pieces[number], spawnPoint.position, Quaternion.identity);
                piece.SetActive(true);
            }
        }
    }

    private IEnumerator WaitWithNewPiece()
    {
        yield return new WaitForSeconds(.15f);
        canCreate = true;
    }

    /// <summary>
    /// Cycles number through 0, 1, 2 so the next normal spawn uses the following prefab; after 2 it
    /// wraps to 0.
    /// </summary>
    public void addNumberPiece()
    {
        number ++;

        if (number >2)
        {
            number = 0;
        }

    }
}
