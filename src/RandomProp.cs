/*
 * Hides every prop in the array, then shows one picked at random, each equally likely.
 */
using UnityEngine;

public class RandomProp : MonoBehaviour {

    public GameObject[] props;
    public GameObject choosen;
	// Use this for initialization
	void Start () {

        for(int i = 0; i < props.Length; i++)
        {
            props[i].SetActive(false);
        }

        choosen = props[Random.Range(0, props.Length)];
        choosen.SetActive(true);
	}
}
