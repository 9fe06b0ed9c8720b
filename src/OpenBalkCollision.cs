/*
 * Shows balkOpen instead of balkDefault while a collider named FrontRightLegBone is inside this
 * trigger, and swaps them back when it leaves. Colliders with other names change nothing.
 */
using UnityEngine;

public class OpenBalkCollision : MonoBehaviour
{
    public GameObject balkDefault;
    public GameObject balkOpen;

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "FrontRightLegBone")
        {
            balkDefault.SetActive(false);
            balkOpen.SetActive(true);

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == "FrontRightLegBone")
        {
            balkDefault.SetActive(true);
            balkOpen.SetActive(false);

        }
    }

}
