// Stand-in for the vehicle kit that the board is built on: VehicleParent keeps the accel and
// steer inputs and, on the ground, turns the body with the steer; StuntDetect keeps the score and
// says when the body is in the air.
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
    public float accelInput, steerInput;
    public float turnRate = 90; // degrees a second at full steer

    public Vector3 localVelocity => transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);

    public void SetAccel(float accel) => accelInput = accel;
    public void SetSteer(float steer) => steerInput = steer;

    /// <summary>Steer turns the body about its up axis and carries its velocity round.</summary>
    void FixedUpdate()
    {
        var body = GetComponent<Rigidbody>();
        if (GetComponent<StuntDetect>().isInAir || body.isKinematic) return;
        var turn = Quaternion.AngleAxis(steerInput * turnRate * Time.fixedDeltaTime, transform.up);
        transform.rotation = turn * transform.rotation;
        body.velocity = turn * body.velocity;
    }
}

public class StuntDetect : MonoBehaviour
{
    public float score;
    public bool isInAir => transform.position.y > 0.05f;
}
