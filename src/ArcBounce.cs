/*
 * When any collider whose parent is named Pendelum hits this object, it starts WDL's ArcBounce
 * coroutine and plays errorSound.
 */
using UnityEngine;

public class ArcBounce : MonoBehaviour
{
    public WheelDragLogic WDL;
    public AudioClip errorSound;

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Root colliders have no parent, and skipping them avoids reading a name on null.
        if (other.collider.transform.parent)
        {
            if (other.collider.transform.parent.name == "Pendelum")
            {
                WDL.StartCoroutine(WDL.ArcBounce());
                SoundManager.instance.PlaySingle(errorSound);
            }
        }
    }
}
