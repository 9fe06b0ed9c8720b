/*
 * Once brokeForce is set, as JointBreak does, the next DragStopped disables both box colliders and
 * destroys the spring joint. Without the flag, DragStopped has no effect.
 */
using UnityEngine;

public class RemoveCollidersOnDragStopped : MonoBehaviour
{
    public bool brokeForce;
    public SpringJoint SJ;
    public BoxCollider box;
    public BoxCollider2D box2D;


    void DragStopped()
    {
        if (brokeForce)
        {
            box.enabled = false;
            box2D.enabled = false;
            Destroy(SJ);
        }
    }

}
