/*
 * Drives the light's y scale from this object's local height every frame, and holds it at 0.326
 * once that height falls below -1.6.
 */
using UnityEngine;

public class ScaleLight : MonoBehaviour
{
    public Transform light;

    float localYPos;

    float yScale = 1;

    private void Update()
    {
        localYPos = transform.localPosition.y;

        yScale = localYPos.Remap(0.7f, -1.6f, 1.5f, 0.326f);

        if (localYPos >= -1.6f)
        {
            light.localScale = new Vector3(1, yScale, 1);
        }
        else
        {
            light.localScale = new Vector3(1, 0.326f, 1);
        }
    }
}
