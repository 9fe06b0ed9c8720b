/*
 * While FYPS is lerping, derives the druppel's height and the y scales of druppelLine and balLine
 * from this object's world height.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleLinesBasedOnYpos : MonoBehaviour
{
    public FollowYPosStatic FYPS;
    public Transform druppelLine;
    public Transform balLine;
    public Transform druppel;

    public float druppelScale;
    public float balScale;

    public float reverseYpos;

    private void Update()
    {
        if(FYPS.shouldLerp)
        {
            float Ypos = transform.position.y;
            reverseYpos = Ypos.Remap(0.7f, -5, -4.4f, 2);
            druppel.position = new Vector3(druppel.position.x, reverseYpos, druppel.position.z);
            // Both scales use the same source bounds, 0.7 and -5, with mirrored targets: 110 to 11
            // and 11 to 110.
            druppelScale = Ypos.Remap(0.7f, -5, 110, 11);
            balScale = Ypos.Remap(0.7f, -5, 11, 110);

            druppelLine.localScale = new Vector3(1, druppelScale, 1);
            balLine.localScale = new Vector3(1, balScale, 1);
        }
    }
}
