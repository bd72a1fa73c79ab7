using UnityEngine;

/// <summary>
/// Holds no behaviour; only its presence in a scene has any effect.
/// </summary>
public class EventManager : MonoBehaviour
{

    

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
