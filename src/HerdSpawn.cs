/*
 * On wake, places random herd prefabs at distinct, randomly chosen spawn points tagged "HerdSP".
 */
using UnityEngine;
using System.Collections.Generic;

public class HerdSpawn : MonoBehaviour {


    public List<GameObject> SpawnPointsReduced;
    public List<GameObject> herds;
    public GameObject[] spawnPoints;

    void Awake()
    {
        spawnPoints = GameObject.FindGameObjectsWithTag("HerdSP");

        foreach (GameObject g in spawnPoints)
        {
            SpawnPointsReduced.Add(g);
        }

        // The integer max is exclusive, so 5 points yield 1 to 4 herds.
        int howMany = UnityEngine.Random.Range(1, spawnPoints.Length);

        for (int i = 0; i < howMany; i++)
        {
            int index = UnityEngine.Random.Range(0, SpawnPointsReduced.Count);

            GameObject g = SpawnPointsReduced[index];

            Instantiate<GameObject>(herds[UnityEngine.Random.Range(0, herds.Count)], g.transform.position, g.transform.rotation);

            // Removing the used point keeps each point to a single herd.
            SpawnPointsReduced.RemoveAt(index);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
