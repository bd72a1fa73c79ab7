/*
 * Tracks EasyTouch drags on this object the same way DragMaf does, with three differences. During
 * a drag only the swipe direction is published. The vector and speed arrive on release, and the
 * direction is then cleared to null. SkateTest flips the board while a slow board reads this
 * direction as Left or Right.
 */
using UnityEngine;

public class DragNose : MonoBehaviour
{

    private TextMesh textMesh;
    private Color startColor;
    private Vector3 deltaPosition;
    private int fingerIndex;

    public static Vector2 drag;

    public static float dragLength;
    public static float dragSpeed;
    public static string dragDirection;

    float lastDragLength;

    #region Events subsescribe
    void OnEnable()
    {
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragStart += On_DragStart; // For direct action if you want to catch only the object
        EasyTouch.On_DragEnd += On_DragEnd;
    }


    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }
    #endregion

    // Use this for initialization
    void Start()
    {

    }
    #region events

    private void On_DragStart(Gesture gesture)
    {
        // Swipe is on item
        if (gesture.pickedObject == gameObject)
        {

            // Stored so that drags from any other finger on this object are ignored.
            fingerIndex = gesture.fingerIndex;

            Vector3 gesturePos = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);
            deltaPosition = gesturePos - transform.position;


        }
    }

    private void On_Drag(Gesture gesture)
    {

        // Swipe is on item and with no multi fingers
        if (gesture.pickedObject == gameObject && fingerIndex == gesture.fingerIndex)
        {

            Vector3 gesturePos = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);



            float dragAngle = gesture.GetSwipeOrDragAngle();


            lastDragLength = gesture.swipeLength;

            // The swipe enum name, such as "Left" or "Right", is the string SkateTest compares
            // against.
            dragDirection = gesture.swipe.ToString();
        }
    }


    private void On_DragEnd(Gesture gesture)
    {

        // Swipe is on item
        if (gesture.pickedObject == gameObject)
        {

            drag = gesture.swipeVector;

            // This is swipe length over gesture time. SkateTest resets it to 0 after each physics
            // step.
            dragSpeed = (gesture.swipeLength / gesture.actionTime);

            // Clearing the direction on release stops SkateTest from flipping again once the
            // finger lifts.
            dragDirection = null;
        }

    }



    #endregion


}
