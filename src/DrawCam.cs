/*
 * Paints a black full-screen backdrop, then draws CameraInput's live feed rotated 90° about the
 * screen centre, scaled so the camera height fills the screen width.
 */
using UnityEngine;

public class DrawCam : MonoBehaviour {
	
	public Texture2D backImg = new Texture2D(1,1);
	
	void Start () {
		backImg.SetPixel(0, 0, Color.black);
		backImg.Apply();
	}

	void OnGUI () {
		Matrix4x4 guiOld = GUI.matrix;
		GUI.depth = 2;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backImg);
		Vector2 vecPivot = new Vector2(Screen.width / 2, Screen.height / 2);
		// Rotates all GUI drawing that follows; the saved matrix is restored at the end so other
		// GUI is not rotated.
		GUIUtility.RotateAroundPivot(90, vecPivot);
		
		// Example: a 1080x1920 screen and a 1280x720 feed give gRatio 1.5 and a 1920x1080 rect at
		// (-420, 420), whose centre (540, 960) is the pivot.
		float gRatio = (float)Screen.width / CameraInput.webCamTexture.height;
		float gx = (Screen.height - CameraInput.webCamTexture.width * gRatio)/2;
		
		GUI.DrawTexture(new Rect(-(Screen.height - Screen.width)/2 + gx, (Screen.height - Screen.width)/2,
		                         CameraInput.webCamTexture.width * gRatio, 
		                         CameraInput.webCamTexture.height * gRatio), CameraInput.webCamTexture);
		GUI.matrix = guiOld;
	}
}
