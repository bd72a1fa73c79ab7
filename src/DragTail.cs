using UnityEngine;

/// <summary>
/// Tracks swipes on the tail; SkateTest turns them into yaw spin in the air and slow turning on the
/// ground.
/// </summary>
public class DragTail : MonoBehaviour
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

    /// <summary>
    /// Remembers the finger that started the drag so a second finger is ignored.
    /// </summary>
    private void On_DragStart(Gesture gesture)
    {
        // Swipe is on item
        if (gesture.pickedObject == gameObject)
        {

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

            // The direction stays set until release, so SkateTest keeps applying ground torque for
            // the whole drag.
            dragDirection = gesture.swipe.ToString();
        }
    }


    private void On_DragEnd(Gesture gesture)
    {

        // Swipe is on item
        if (gesture.pickedObject == gameObject)
        {

            drag = gesture.swipeVector;

            dragSpeed = (gesture.swipeLength / gesture.actionTime);

            // Null on release also lets the board push again in SkateTest.
            dragDirection = null;
        }

    }



    #endregion
}
