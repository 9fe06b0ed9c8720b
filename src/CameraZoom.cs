using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    public Camera _cam;

    void Awake()
    {
        _cam = Camera.main;
        string ascpectRatio = _cam.aspect.ToString();
        float convertString = float.Parse(ascpectRatio);

        print(convertString);

        if (convertString > 0.55f)
        {
            _cam.orthographicSize = 9.55f;
        }
        else if (convertString > 0.48)
        {
            _cam.orthographicSize = 11f;
        }
        else
        {
            _cam.orthographicSize = 11.7f;
        }
    }

}
