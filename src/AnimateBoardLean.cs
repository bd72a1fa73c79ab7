/*
 * Rolls this object around its local z axis to follow the steering input of the VehicleParent on
 * "F1", easing toward that target each frame.
 */
using UnityEngine;

public class AnimateBoardLean : MonoBehaviour
{

    VehicleParent vp;

    Transform t;
    float tiltAngle = -7f;

    private void Awake()
    {
        t = transform;
        vp = GameObject.Find("F1").GetComponent<VehicleParent>();
    }
    // Update is called once per frame
    void Update()
    {

        // A full right steer of 1 gives -7 degrees, and a full left steer gives +7.
        float angle = vp.steerInput * tiltAngle;
        Quaternion a = Quaternion.Euler(t.localRotation.eulerAngles.x, t.localRotation.eulerAngles.y, angle);
        transform.localRotation = Quaternion.Slerp(t.localRotation, a, Time.deltaTime * 10f);

    }
}
