/*
 * Makes this object drop once the ball touches it outside a bubble. After 0.05 seconds it destroys
 * its HingeJoint2D and CircleCollider2D and calls WDL's decreasePendelum. hasFallen ensures this
 * runs only once. Collisions with an object named Pendelum only play pendelumSound.
 */
using System.Collections;
using UnityEngine;

public class PendelumCollision : MonoBehaviour
{
    public WheelDragLogic WDL;

    public AudioClip pendelumSound, hitSound;

    private bool hasFallen = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name == "BallBig")
        {
            var EBB = other.GetComponent<ExtraBallBehaviour_04>();
            // A ball that is lerping to a bubble passes by without knocking this object down.
            if(!EBB.lerpToBubble)
            {
                SoundManager.instance.PlaySingle(hitSound);
                Fall();
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.name == "Pendelum")
        {
            SoundManager.instance.PlaySingle(pendelumSound);
        }
    }

    void Fall()
    {
        if (!hasFallen)
        {
            hasFallen = true;
            StartCoroutine(DestroyComponents());
        }
    }

    IEnumerator DestroyComponents()
    {
        yield return new WaitForSeconds(0.05f);
        Destroy(GetComponent<HingeJoint2D>());
        Destroy(GetComponent<CircleCollider2D>());
        WDL.decreasePendelum();
    }
}
