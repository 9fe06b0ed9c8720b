/*
 * Routes clicks by the clicked object's exact name: Naald gets DraaiDeNaald from its RotateNaald,
 * and Kooi toggles its SwitchAnimBool through PlayNow.
 */
using UnityEngine;

public class TouchStates_03 : TouchStates
{
    public bool inGlas;

    public FallingGlass FG;

    public BallBehaviour BB;

    public override void ExtendedClicks(GameObject clickedObj)
    {
        if (clickedObj != null)
        {
            // Names are compared exactly, so renaming either object in the scene silently drops
            // its click.
            switch (clickedObj.name)
            {
                case ("Naald"):
                    clickedObj.GetComponent<RotateNaald>().DraaiDeNaald();
                    break;
                case ("Kooi"):
                    clickedObj.GetComponent<SwitchAnimBool>().PlayNow();
                    break;
                case ("glasClick"):
                    if (inGlas)
                    {
                    }
                    break;
            }
        }
    }
}
