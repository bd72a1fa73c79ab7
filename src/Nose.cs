/*
 * Works like Grind, with a scoring step: a "NoseTrigger" entry freezes the "F1" rigidbody, shows
 * "ROCK + 30", adds 30 to the StuntDetect score and tweens the pitch. It then restores physics,
 * pushes the board back and ignores repeats for 5 seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Nose : MonoBehaviour
{


    bool sliding;
    bool canSlide;

    ParticleEmitter p;

    Rigidbody r;

    public float upForce = 3000;

    public Transform toPoint;

    public float ignoreAngleMin;
    public bool biggerThan;

    UnityEngine.UI.Text stuntText;


    StuntDetect stunter;

    // Use this for initialization
    void Awake()
    {
        stuntText = GameObject.Find("StuntMaf").GetComponent<UnityEngine.UI.Text>();
        stunter = GameObject.Find("F1").GetComponent<StuntDetect>();
        r = GameObject.Find("F1").GetComponent<Rigidbody>();
    }

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {

        Vector3 dir = other.transform.position - transform.position;

        float angle = Vector3.Angle(dir, transform.forward);

        if (other.name == "NoseTrigger" && !sliding)
        {
            StartCoroutine("DoRock");
        }



    }

    IEnumerator DoRock()
    {
        sliding = true;
        // While kinematic, the body ignores gravity and forces during the hold.
        r.isKinematic = true;


        stuntText.text = "ROCK + 30";


        stunter.score += 30;
        // The 30 degree pitch is added on top of the current rotation.
        r.DORotate(new Vector3(30, 0, 0), 2, RotateMode.LocalAxisAdd);
        yield return new WaitForSeconds(1.35f);

        stuntText.text = string.Empty;
        r.isKinematic = false;

        // The back push lands 1.5 s after entry, 0.15 s after physics resumes.
        yield return new WaitForSeconds(0.15f);

        r.AddRelativeForce(Vector3.back * 100);

        yield return new WaitForSeconds(5);
        // The cooldown ends 6.5 s after the trigger entry.
        sliding = false;
    }




}
