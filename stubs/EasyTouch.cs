// Stand-in for the EasyTouch plug-in: its drag events and the Gesture that they hand on, and a
// host method that drags one finger across an object as a player would. ETCDPad is only named.
using System.Collections;
using UnityEngine;

public class EasyTouch
{
    public enum SwipeDirection { None, Left, Right, Up, Down }

    public delegate void DragHandler(Gesture gesture);
    public static event DragHandler On_DragStart, On_Drag, On_DragEnd;

    /// <summary>
    /// Host: the finger is put on the object and dragged by the screen vector over the seconds:
    /// DragStart now, a Drag each frame, DragEnd when the time is up.
    /// </summary>
    public static void Drag(GameObject picked, Vector2 by, float seconds, int finger = 0) =>
        Host.StartRoutine(Dragging(new Gesture { pickedObject = picked, fingerIndex = finger }, by, seconds));

    static IEnumerator Dragging(Gesture gesture, Vector2 by, float seconds)
    {
        On_DragStart?.Invoke(gesture);
        while (gesture.actionTime < seconds - 1e-4f)
        {
            yield return null;
            gesture.actionTime += Time.unscaledDeltaTime;
            gesture.swipeVector = by * System.Math.Min(1, gesture.actionTime / seconds);
            On_Drag?.Invoke(gesture);
        }
        On_DragEnd?.Invoke(gesture);
    }
}

public class Gesture
{
    public GameObject pickedObject;
    public int fingerIndex;
    public Vector2 swipeVector; // from where the touch started
    public float actionTime;

    public float swipeLength => swipeVector.magnitude;

    public EasyTouch.SwipeDirection swipe =>
        swipeVector.x == 0 && swipeVector.y == 0 ? EasyTouch.SwipeDirection.None
        : Mathf.Abs(swipeVector.x) >= Mathf.Abs(swipeVector.y) ? (swipeVector.x < 0 ? EasyTouch.SwipeDirection.Left : EasyTouch.SwipeDirection.Right)
        : (swipeVector.y < 0 ? EasyTouch.SwipeDirection.Down : EasyTouch.SwipeDirection.Up);

    public float GetSwipeOrDragAngle() => Mathf.Rad2Deg * (float)System.Math.Atan2(swipeVector.y, swipeVector.x);

    /// <summary>The finger's screen point, taken from the object's place, as a world point at the given position's depth.</summary>
    public Vector3 GetTouchToWorldPoint(Vector3 position)
    {
        var start = pickedObject.transform.position;
        return new Vector3(start.x + swipeVector.x, start.y + swipeVector.y, position.z);
    }
}

public class ETCDPad : MonoBehaviour { }
