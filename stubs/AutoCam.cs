// Stand-in for the standard assets' camera rig (UnityStandardAssets.Cameras.AutoCam): it only
// keeps the turn speed that it is given.
namespace UnityStandardAssets.Cameras
{
    public class AutoCam : UnityEngine.MonoBehaviour
    {
        public float turnSpeed = 1;
        public void ChangeTurnSpeed(float speed) => turnSpeed = speed;
    }
}
