/*
 * Overrides the click handler of TouchStates. A click on VaseBtn matches a case that does nothing,
 * and null or other names are passed over as well.
 */
using UnityEngine;

public class TouchStates_05 : TouchStates
{

    public override void ExtendedClicks(GameObject clickedObj)
    {

        if (clickedObj != null)
        {
            
            switch (clickedObj.name)
            {
                case "VaseBtn":
                    break;
            }
        }
    }
}
