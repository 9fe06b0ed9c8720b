/*
 * Sets inVase on the linked TouchStates_00 when anything tagged Speler enters this 2D trigger.
 */
using UnityEngine;

public class MakeVaseClickable : MonoBehaviour
{
    public TouchStates_00 TS;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Speler"))
        {
            TS.inVase = true;
        }
    }
}
