/*
 * On any 2D collision, sends DragStopped to the assigned dragger object.
 */
using UnityEngine;

public class StopDragOnCollision : MonoBehaviour
{
    public GameObject thisDragger;

    void OnCollisionEnter2D(Collision2D other)
    {
        thisDragger.SendMessage("DragStopped");
    }
}
