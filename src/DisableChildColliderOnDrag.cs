/*
 * When a drag starts, makes childCol a trigger and plays pickupSound. When it stops, plays
 * fallSound, makes this object's BoxCollider a trigger and hands its Rigidbody to physics.
 */
using UnityEngine;

public class DisableChildColliderOnDrag : MonoBehaviour
{
    public AudioClip pickupSound, fallSound;
    public BoxCollider2D childCol;

    public void DragStarted()
    {
        childCol.isTrigger = true;
        SoundManager.instance.PlaySingle(pickupSound);
    }

    public void DragStopped()
    {
        SoundManager.instance.PlaySingle(fallSound);
        GetComponent<BoxCollider>().isTrigger = true;
        GetComponent<Rigidbody>().isKinematic = false;
    }
}
