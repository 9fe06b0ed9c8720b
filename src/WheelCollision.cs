/*
 * When any collider whose parent is named Pendelum hits this object, it starts WDL's WheelBounce
 * coroutine on WDL itself and plays errorSound.
 */
using UnityEngine;

public class WheelCollision : MonoBehaviour
{
    public WheelDragLogic WDL;

    public AudioClip errorSound;

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.collider.transform.parent)
        {
            if (other.collider.transform.parent.name == "Pendelum")
            {
                WDL.StartCoroutine(WDL.WheelBounce());
                SoundManager.instance.PlaySingle(errorSound);
            }
        }
    }
}
