/*
 * Adds this level's click handling on top of the TouchStates base. Clicking the object named
 * Lamp_Knopje toggles the standing lamp's light and its collider flag, slides the switch between
 * two local x positions and plays a switch sound loaded from Resources. Turning the lamp on runs a
 * short flicker coroutine; turning it off also hides the smoke.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TouchStates_Level01 : TouchStates
{

    public GameObject smoke;

    private bool standingLampOn;
    public GameObject standingLampLight;

    public CreateLightCollider standingLampColliderScript;
     


    public override void ExtendedMouseDownClicks(GameObject clickedObj)
    {

        // A null click, or any name other than Lamp_Knopje, does nothing.
        if (clickedObj != null)
        {
            switch (clickedObj.name)
            {
                case "Lamp_Knopje":
                    if (standingLampOn)
                    {
                        standingLampOn = false;
                        standingLampLight.SetActive(false);
                        standingLampColliderScript.isOn = false;
                        clickedObj.transform.DOLocalMoveX(-0.164f, 0.2f).SetEase(Ease.InOutQuad);
                        smoke.SetActive(false);
                        AudioClip offSound = Resources.Load("Sound/Level_02/L2_light switch_off") as AudioClip;
                        SoundManager.instance.PlaySingle(offSound);
                    }
                    else
                    {
                        AudioClip onSound = Resources.Load("Sound/Level_02/L2_light switch_on") as AudioClip;
                        SoundManager.instance.PlaySingle(onSound);

                        // Cancels a flicker still running from an earlier turn-on; StopCoroutine
                        // by name only finds coroutines started with the same string.
                        StopCoroutine("LightOn");

                        standingLampOn = true;
                        StartCoroutine("LightOn");
                        standingLampColliderScript.isOn = true;
                        clickedObj.transform.DOLocalMoveX(0.173f, 0.2f).SetEase(Ease.InOutQuad);

                    }
                   
                    break;
            }
        }
    }

    /// <summary>
    /// Activates the light, then flickers its sprite: on for 0.05 s, off for 0.1 s, then on for
    /// good.
    /// </summary>
    IEnumerator LightOn()
    {
        standingLampLight.SetActive(true);
        SpriteRenderer SR = standingLampLight.GetComponent<SpriteRenderer>();
        SR.enabled = true;
        yield return new WaitForSeconds(0.05f);
        SR.enabled = false;
        yield return new WaitForSeconds(0.1f);
        SR.enabled = true;



    }
}
