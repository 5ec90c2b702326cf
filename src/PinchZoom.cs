using UnityEngine;
/*inherited from Touch/TouchLogic.cs. Perform the camera zoom by pinch gesture.
 
*/
public class PinchZoom : TouchLogic {
    private Vector2 currTouch1 = Vector2.zero;
    private Vector2 lastTouch1 = Vector2.zero;

    private Vector2 currTouch2 = Vector2.zero;
    private Vector2 lastTouch2 = Vector2.zero;

    private float currDist;
    private float lastDist;
    private float zoomFactor;

    public float zoomSpeed = 1f;

    void OnTouchMovedAnywhere()
    {
        Zoom();
    }

    void OnTouchStayAnywhere()
    {
        Zoom();
    }

    void Zoom()
    {
        //track the position of two figures
        switch (TouchLogic.currTouch)
        {
            case 0:
                currTouch1 = Input.GetTouch(0).position;
                lastTouch1 = currTouch1 - Input.GetTouch(0).deltaPosition;
                break;
            case 1:
                currTouch2 = Input.GetTouch(1).position;
                lastTouch2 = currTouch2 - Input.GetTouch(1).deltaPosition;
                break;
            default:
                break;
        }

        //measure the distance between the two fingers
        if (Input.touchCount == 2)
        {
            currDist = Vector2.Distance(currTouch1, currTouch2);
            lastDist = Vector2.Distance(lastTouch1, lastTouch2);
        }
        else
        {
            currDist = 0;
            lastDist = 0;
        }

        //adjust the fieldOfView according to the change of distance 
        zoomFactor = Mathf.Clamp(lastDist - currDist, -30f, 30f);
        camera.fieldOfView = Mathf.Clamp(camera.fieldOfView + zoomFactor, 5f, 100f);
    }
}
