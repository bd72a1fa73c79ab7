/*
 * Whenever SkateTest raises OnPopShove, sets the AutoCam turn speed to 0.1; the handler is added
 * in OnEnable and removed in OnDisable, so the static event never calls a disabled camera.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class CamMan : MonoBehaviour
{
    bool camStoppedRunning;
    AutoCam cam;

    private void OnEnable()
    {
        SkateTest.OnPopShove += StopCam;
    }
    private void OnDisable()
    {
        SkateTest.OnPopShove -= StopCam;
    }
    void Start()
    {

        cam = GetComponent<AutoCam>();
    }

    void StopCam()
    {

        cam.ChangeTurnSpeed(0.1f);
    }      
}
