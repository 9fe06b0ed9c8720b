/*
 * Raises this sprite's sorting order to 80 and activates the assigned door trigger when these
 * methods are called.
 */
using UnityEngine;

public class ChangeZOrder : MonoBehaviour {
    public GameObject doorTrigger;

    public void PutInFront () {
        GetComponent<SpriteRenderer>().sortingOrder = 80;
    }

    public void EnableDoorTrigger () {
        doorTrigger.SetActive(true);
    }
}
