using UnityEngine;

/* Perform the camera movement by touch input. React to 'one 
 * finger move' gesture.
 */
public class PinchMove : MonoBehaviour {
    public Transform camera;
    public float moveSpeed = 1f;

    private Vector2 currTouch1 = Vector2.zero;

    //react to the one finger move gesture like drag
    void OnTouchMovedAnywhere()
    {
        Move();
    }

    void OnTouchStayAnywhere()
    {
        Move(); 
    }

    //move the camera as the user touch the screen and move his finger
    void Move()
    {
        if (Input.touchCount == 1)
        {
            currTouch1 = Input.GetTouch(0).deltaPosition;
            camera.Translate(new Vector3(
                currTouch1.x * moveSpeed, currTouch1.y * moveSpeed, 0));
        }
    }
}
