/*
 * Handles level clicks: clicking an object named DoorFront plays its OpenDoor animation and the
 * door sound. Null clicks and other names are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class TouchStates_02 : TouchStates {
    public AudioClip doorSound;
 
    public override void ExtendedClicks (GameObject clickedObj) {
        if (clickedObj != null) {
            switch (clickedObj.name) {
                case "DoorFront":
                    clickedObj.GetComponent<Animator>().Play("OpenDoor");
                    SoundManager.instance.PlaySingle(doorSound);
                break;
            }
        }
    }
}
