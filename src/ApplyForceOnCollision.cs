/*
 * Pushes any object named PlankParent upward by forceApplied through its Rigidbody when it enters
 * this trigger.
 */
using UnityEngine;

public class ApplyForceOnCollision : MonoBehaviour
{
    public float forceApplied = 50;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlankParent")
        {
            other.gameObject.GetComponent<Rigidbody>().AddForce(0, forceApplied, 0);
        }
    }

}
