/*
 * Debug control: each frame the number keys set the global time scale to that number, and 's' sets
 * slow motion at 0.2.
 */
using UnityEngine;

public class TimeScale : MonoBehaviour
{
    public float thisTimeScale = 1;

    void Update()
    {

        // inputString holds every character typed this frame, so two keys pressed together match
        // no case and the scale is kept.
        switch (Input.inputString)
        {
            case "0":
                thisTimeScale = 0;
                break;
            case "1":
                thisTimeScale = 1;
                break;
            case "2":
                thisTimeScale = 2;
                break;
            case "3":
                thisTimeScale = 3;
                break;
            case "4":
                thisTimeScale = 4;
                break;
            case "5":
                thisTimeScale = 5;
                break;
            case "6":
                thisTimeScale = 6;
                break;
            case "7":
                thisTimeScale = 7;
                break;
            case "8":
                thisTimeScale = 8;
                break;
            case "9":
                thisTimeScale = 9;
                break;

            case "s":
                thisTimeScale = 0.2f;
                break;
        }


        // The scale is written every frame, so any other change to Time.timeScale is overwritten
        // while this component runs; 0 pauses the game.
        Time.timeScale = thisTimeScale;
    }
}
