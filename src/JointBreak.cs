/*
 * When a joint on this object breaks, sets brokeForce on the linked RemoveCollidersOnDragStopped
 * so that its next DragStopped strips its colliders and joint. It also plays audioClip.
 */
using UnityEngine;

public class JointBreak : MonoBehaviour
{
    public AudioClip audioClip;
    public AudioClip newCollisionClip;
    public PlayAudioOnCollision playAdio;
    public RemoveCollidersOnDragStopped dragPlankObject;

    void OnJointBreak(float breakForce)
    {
        dragPlankObject.brokeForce = true;
        SoundManager.instance.PlaySingle(audioClip);
    }

}
