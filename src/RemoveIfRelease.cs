using UnityEngine;

/// <summary>
/// Shows this object only in debug builds.
/// </summary>
public class RemoveIfRelease : MonoBehaviour {

	// Use this for initialization
	void Start () {

        if(!Debug.isDebugBuild)
        {
            Destroy(gameObject);
        }
	
	}
}
