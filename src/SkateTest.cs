/*
 * Drives the skateboard rigidbody from keys, touch and the static swipe values of DragMaf,
 * DragTail and DragNose. Each FixedUpdate decays the steering. In the air it turns swipes into
 * spins and raises OnPopShove; on the ground it sets push, steer, slow pivots, swipe jumps and
 * flips. It then feeds VehicleParent, adds capped forward force and zeroes the swipe vectors and
 * speeds, so each swipe acts once. Collision callbacks handle the slide sound, the half-pipe boost
 * and the speed pads.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SkateTest : MonoBehaviour
{


    public delegate void TrickCalled();
    /// <summary>
    /// Raised on every air step that has a sideways swipe; CamMan listens to slow the camera.
    /// </summary>
    public static event TrickCalled OnPopShove;

    public static bool isSliding;

    VehicleParent vp;
    StuntDetect stunts;

    public TouchMeDrive go;
    public TouchMe left, right;
    public ETCDPad pad;

    Rigidbody rigid;

    public Transform rotatePoint;

    Transform boardModel;

    Transform olliePosOne, olliePosTwo, kickFlipLeft;

    public Vector3 jumpForce = new Vector3(0, 6, 0);
    Vector3 jumpForce2 = new Vector3(0, 6, 0);

    bool ollie;
    bool doingTrick;
    bool isRotating;

    public enum CurrentTrick { none, ollie, halfPipe, }


    public AudioSource skateSound, rocks, ollieClip, crashClip;

    public Transform sp;
    public float steer;

    [HideInInspector]
    public GameObject heldObj;
    public float holdingBreakForce = 45;
    public float holdingBreakTorque = 45;
    private Vector3 holdPos;
    private FixedJoint joint;
    private bool checkingStuck;

    private float ollieMouseTimer;

	// Use this for initialization
	void Start ()
    {
        print("Top speed : " + XPSettings.topSpeed);
        isSliding = false;

        vp = GetComponent<VehicleParent>();
        stunts = GetComponent<StuntDetect>();
        rigid = GetComponent<Rigidbody>();

        olliePosOne = GameObject.Find("olliepos1").transform;
        olliePosTwo = GameObject.Find("olliepos2").transform;
        kickFlipLeft = GameObject.Find("kickFlipLeft").transform;
        StartCoroutine(CheckStuck());
	}

    void FixedUpdate () {

        // The decay runs first, so key or swipe input below can snap steer back to exactly ±1.
        SlowlyReduceSteer();

        float accel = 0;
        float steerForce = 0;
        if(stunts.isInAir)
        {
            skateSound.mute = true;
            Vector3 torque = Vector3.zero;
            // Tail swipes yaw the board; a dragSpeed of 600 gives a torque of 360 around local up.
            if (DragTail.drag.x < 0)
            {
                OnPopShove();
                torque = Vector3.up * DragTail.dragSpeed *0.6f;
                rigid.AddRelativeTorque(torque);
            }

            if (DragTail.drag.x > 0)
            {
                OnPopShove();
                torque = Vector3.down * DragTail.dragSpeed * 0.6f;
                rigid.AddRelativeTorque(torque);
            }

            // DragMaf swipes roll the board around local forward at a sixth of the tail's
            // strength.
            if(DragMaf.drag.x > 0)
            {
                OnPopShove();
                torque = Vector3.back * DragMaf.dragSpeed * 0.1f;
                rigid.AddRelativeTorque(torque);
            }

            if (DragMaf.drag.x < 0)
            {
                OnPopShove();
                torque = Vector3.forward * DragMaf.dragSpeed * 0.1f;
                rigid.AddRelativeTorque(torque);
            }

            rigid.maxAngularVelocity = 15;
            // Holding a touch in the air zeroes angular velocity every step, which stops all
            // rotation.
            if (TouchStart.touch)
            {
                rigid.angularVelocity = Vector3.zero;
            }
        }
        else
        {
            // An active tail drag blocks every push.
            if ((  TouchStart.touch == true ||
                Input.GetKey(KeyCode.W) ||  Input.GetKey(KeyCode.UpArrow)) && DragTail.dragDirection == null)
                accel = 1;


            // && binds tighter than ||, so the keys steer on their own, while a swipe needs
            // direction Left and more than 5 units of horizontal drag.
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || DragMaf.dragDirection == "Left" && Mathf.Abs(DragMaf.drag.x) > 5)
                steer = -1;

            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || DragMaf.dragDirection == "Right" && Mathf.Abs(DragMaf.drag.x) > 5)
                steer = 1;


            // Below a squared speed of 10 (about 3.2 units/s), a sideways tail drag pivots the
            // board in place until release clears the direction.
            if (DragTail.dragDirection == "Left" && rigid.velocity.sqrMagnitude < 10)
            {
                rigid.AddRelativeTorque(Vector3.up * 50 * -1);

            }

            if (DragTail.dragDirection == "Right" && rigid.velocity.sqrMagnitude < 10)
            {
                rigid.AddRelativeTorque(Vector3.up * 50 * 1);

            }

            skateSound.mute = false;
            


            // An upward swipe jumps with y = dragSpeed × 0.01, clamped to 0–15: 600 gives 6, and
            // 2000 gives 15.
            if (DragMaf.drag.y > 50)
            {
                float jumpForceY = DragMaf.dragSpeed * .01f;
                jumpForceY = Mathf.Clamp(jumpForceY, 0, 15);
                jumpForce2.y = jumpForceY;
                Jump(jumpForce2);

            }

            // FlipTheBoard ignores calls while a flip's lockout is running.
            if(rigid.velocity.sqrMagnitude < 10)
            {
                if (DragNose.dragDirection == "Left" || DragNose.dragDirection == "Right")
                {


                    FlipTheBoard();
                }

            }
        }



        vp.SetAccel(accel);
        vp.SetSteer(steer);
        

        // topSpeed is compared with a squared speed, so a topSpeed of 100 stops this push at 10
        // units/s.
        if (rigid.velocity.sqrMagnitude < XPSettings.topSpeed)
        {
            rigid.AddForce(transform.forward * 10 * accel);
        }

        // Each swipe vector and speed is used in one physics step only; the direction strings are
        // not cleared here.
        DragNose.drag = Vector2.zero;
        DragNose.dragSpeed = 0;

        DragTail.drag = Vector2.zero;
        DragTail.dragSpeed = 0;

        DragMaf.drag = Vector2.zero;
        DragMaf.dragSpeed = 0;

        // Pushing straight removes drag, while turning or coasting uses 0.5.
        if (accel > 0 && Mathf.Abs(steer) != 1)
            rigid.drag = 0;
        else
            rigid.drag = .5f;
    }

    void SlowlyReduceSteer()
    {
        steer = Mathf.Lerp(steer, 0, .1f);
    }

    public void Jump(Vector3 jumpVelocity)
    {
        ollieClip.Play();
        rigid.AddRelativeForce(jumpVelocity, ForceMode.Impulse);

    }

    IEnumerator FlipBoard()
    {
        isRotating = true;
        // The back force acts for one step. After 0.3 s the board turns 180° about up, and
        // isRotating then blocks another flip for 2 s more.
        rigid.AddRelativeForce(Vector3.back * 70);
        yield return new WaitForSeconds(.3f);
        transform.rotation *= Quaternion.AngleAxis(180.0f, Vector3.up);

        yield return new WaitForSeconds(2f);

        isRotating = false;
    }

    IEnumerator Ollie()
    {
        ollie = true;
        ollieClip.Play();

        yield return new WaitForSeconds(.05f);

        yield return new WaitForSeconds(1.5f);
        ollie = false;
    }

    public void FlipTheBoard()
    {
        if (!isRotating)
            StartCoroutine("FlipBoard");
    }

    public void Respawn()
    {
        rigid.velocity = Vector3.zero;
        transform.position = sp.position;
        transform.rotation = sp.rotation;
    }

    IEnumerator HalfPipe()
    {
        doingTrick = true;

        // The boost scales with forward speed: a local z of 2 adds a force of 400.
        rigid.AddForce(transform.forward * vp.localVelocity.z * 200);



        yield return new WaitForSeconds(3);

        doingTrick = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            // The crash sound plays when the board's own NoseTrigger collider hits something, and
            // it is not restarted while already playing.
            if (!crashClip.isPlaying && contact.thisCollider.name == "NoseTrigger")
            {
                crashClip.Play();
            }

        }


    }

    IEnumerator CheckStuck()
    {
        while (true)
        {
            yield return new WaitForSeconds(6);
            // The wait uses scaled time. A squared speed under 0.5 (about 0.7 units/s) counts as
            // stuck.
            if(rigid.velocity.sqrMagnitude < .5f)
            {
                UIManager.Instance.ShowInfo("Swipe left or right at bottom or top of board to change direction");
            }
           
           
        }
    }

    void OnCollisionStay(Collision collision)
    {
       

        // Each Stay call overwrites the slide state, so the last collision reported in a step
        // decides it.
        if (collision.gameObject.tag == "Slider" && !doingTrick && stunts.isInAir)
        {
            rocks.volume = 1;
            isSliding = true;
        }
        else
        {
            rocks.volume = 0;
            isSliding = false;
        }

        // doingTrick keeps HalfPipe from restarting for 3 s and mutes the slide sound meanwhile.
        if (collision.gameObject.name == "Pipe" && Mathf.Abs(vp.localVelocity.z) > 1 && !doingTrick)
        {
            StartCoroutine("HalfPipe");
        }

        if (!stunts.isInAir && collision.gameObject.tag == "SpeedUp")
        {

            if (rigid.velocity.sqrMagnitude < XPSettings.topSpeed)
            {
                // Pads add speed only above 10 units/s and below topSpeed; SpeedUp2 pushes 14
                // times harder than SpeedUp.
                if (rigid.velocity.sqrMagnitude > 100)
                {
                    rigid.AddForce(transform.forward*.2f);
                }
            }
        }

        if (!stunts.isInAir && collision.gameObject.tag == "SpeedUp2")
        {

            if (rigid.velocity.sqrMagnitude < XPSettings.topSpeed)
            {
                if (rigid.velocity.sqrMagnitude > 100)
                {
                    rigid.AddForce(transform.forward * 2.8f);
                }
            }
        }
    }
}
