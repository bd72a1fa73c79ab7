/*
 * When a collider named "NoseTrigger" enters this trigger, holds the "F1" rigidbody still for 1.35
 * s with "Grind" shown, then releases it with a backward push and ignores repeats for 5 more
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Grind : MonoBehaviour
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
    // Use this for initialization
    void Awake()
    {
        stuntText = GameObject.Find("StuntMaf").GetComponent<UnityEngine.UI.Text>();
    }

    void Start()
    {
        r = GameObject.Find("F1").GetComponent<Rigidbody>();
    }



    void OnTriggerEnter(Collider other)
    {

        Vector3 dir = other.transform.position - transform.position;

        float angle = Vector3.Angle(dir, transform.forward);


        // sliding stays true for the whole coroutine, so entries during it are ignored; because
        // DoRock is started by name, renaming it breaks this call.
        if (other.name == "NoseTrigger" && !sliding)
        {
            StartCoroutine("DoRock");
        }



    }

    IEnumerator DoRock()
    {

        print("Rock");

        sliding = true;
        r.isKinematic = true;

        stuntText.text = "Grind";

        yield return new WaitForSeconds(1.35f);

        stuntText.text = string.Empty;
        r.isKinematic = false;


        r.AddRelativeForce(Vector3.back * 100);

        yield return new WaitForSeconds(5);
        sliding = false;
    }




}
