/*
 * Base of the touch scripts (PinchZoom). Each frame it tells its GameObject about every touch:
 * currTouch names the touch, and 'OnTouchMovedAnywhere' or 'OnTouchStayAnywhere' goes to every
 * script there, so PinchZoom and PinchMove on the camera both hear it.
 */
using UnityEngine;

public class TouchLogic : MonoBehaviour {
	public static int currTouch = 0;

	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			currTouch = i;
			if (Input.GetTouch(i).phase == TouchPhase.Moved) {
				gameObject.SendMessage("OnTouchMovedAnywhere");
			} else if (Input.GetTouch(i).phase == TouchPhase.Stationary) {
				gameObject.SendMessage("OnTouchStayAnywhere");
			}
		}
	}
}
