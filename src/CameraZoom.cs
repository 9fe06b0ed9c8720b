/*
 * Picks the main camera's orthographic size once at startup from its aspect ratio, so narrower
 * screens show more world height.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    public Camera _cam;

    void Awake()
    {
        _cam = Camera.main;
        float aspectRatio = _cam.aspect;

        print(aspectRatio);

        // Thresholds are checked from widest down, so aspect 0.5 fails 0.55, passes 0.48 and gets
        // size 11.
        if (aspectRatio > 0.55f)
        {
            _cam.orthographicSize = 9.55f;
        }
        else if (aspectRatio > 0.48)
        {
            _cam.orthographicSize = 11f;
        }
        else
        {
            _cam.orthographicSize = 11.7f;
        }
    }

}
