/*
 * Turns EasyTouch drags that start on this object into static values (vector, speed, direction and
 * length) that SkateTest reads each physics step and then zeroes. The drag start records the
 * finger, each drag event moves the trail and publishes the vector, and the drag end computes the
 * speed.
 */
using UnityEngine;

public class DragMaf : MonoBehaviour {

	private TextMesh textMesh;
	private Color startColor;
	private Vector3 deltaPosition;
	private int fingerIndex;

    public GameObject trail;

    public static Vector2 drag;

    public static float dragLength;
    public static float dragSpeed;
    public static string dragDirection;
	
    float lastDragLength;
    


    #region Events subsescribe
    /// <summary>
    /// EasyTouch events are static, so the handlers are removed again in both OnDisable and
    /// OnDestroy.
    /// </summary>
    void OnEnable(){
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragStart += On_DragStart; // For direct action if you want to catch only the object
		EasyTouch.On_DragEnd += On_DragEnd;
	}
	
	
	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}

    private void Awake()
    {
        trail = GameObject.Find("Trail");
    }

    void UnsubscribeEvent(){
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_DragEnd -= On_DragEnd;
	}
	#endregion
	
	#region events

	private void On_DragStart(Gesture gesture){
		

		// Swipe is on item
		if (gesture.pickedObject == gameObject){
			
			// Remembered so that On_Drag ignores any other finger touching the same object.
			fingerIndex = gesture.fingerIndex;
			
			Vector3 gesturePos = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);
            deltaPosition = gesturePos - transform.position;
			

        }
	}
	
	private void On_Drag(Gesture gesture){
		
		// Swipe is on item and with no multi fingers
		if (gesture.pickedObject == gameObject && fingerIndex == gesture.fingerIndex ){
			
			Vector3 gesturePos = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);
			
	
			
			float dragAngle = gesture.GetSwipeOrDragAngle ();
			
			
			// Object following trail
			

			
			trail.transform.position = gesturePos;

            // This is the change in swipe length since the previous drag event, not the running
            // total.
            dragLength = Mathf.Abs(lastDragLength - gesture.swipeLength);

            lastDragLength = gesture.swipeLength;

            dragDirection = gesture.swipe.ToString();

            drag = gesture.swipeVector;
        }
	}
	
	private void On_DragEnd(Gesture gesture){
		
		// Swipe is on item
		if (gesture.pickedObject == gameObject ){

            drag = gesture.swipeVector;

            // Swipe length per second of gesture: 300 over 0.5 s gives 600, which SkateTest turns
            // into a jump of 6 on an upward swipe.
            dragSpeed = (gesture.swipeLength / gesture.actionTime);

            dragDirection = gesture.swipe.ToString();


        }
		
	}
	

	
	#endregion
}
