using UnityEngine;

/// <summary>
/// The touch area: touch is true while a finger is down on it, which pushes the board on the
/// ground and stops its spin in the air.
/// </summary>
public class TouchStart : MonoBehaviour
{
    public static bool touch;

    void OnMouseDown()
    {
        touch = true;
    }

    void OnMouseUp()
    {
        touch = false;
    }
}
