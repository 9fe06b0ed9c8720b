/*
 * Keeps FYPS's object between minYPos and maxYPos every frame, stopping its lerp at a bound and
 * allowing it again inside.
 */
using UnityEngine;

public class StopDragOnMaxAndMinY : MonoBehaviour
{
    public FollowYPosStatic FYPS;

    public float maxYPos;
    public float minYPos;

    private void Update()
    {
        if (FYPS.transform.position.y >= maxYPos)
        {
            // Placing it 0.01 inside the bound sends the next frame to the else branch: with
            // maxYPos 3, y 3.2 becomes 2.99 and shouldLerp turns false, then true again.
            FYPS.transform.position = new Vector3(FYPS.transform.position.x, maxYPos - 0.01f, FYPS.transform.position.z);
            FYPS.shouldLerp = false;
        }
        else if(FYPS.transform.position.y <= minYPos)
        {
            FYPS.transform.position = new Vector3(FYPS.transform.position.x, minYPos + 0.01f, FYPS.transform.position.z);
            FYPS.shouldLerp = false;
        }
        else
        {
            FYPS.shouldLerp = true;
        }
    }
}
