/*
 * Lists ParaDig's current measurement fields, to two decimals, in draggable window 4, and snaps
 * that window to the top-right corner once its size is known.
 */
using UnityEngine;

public class DimensionBox : MonoBehaviour {

	/// <summary>
	/// Zero size until the first GUILayout.Window call sizes it from its labels.
	/// </summary>
	public static Rect dimensionRect = new Rect(0, 0,
	                                            0, 0);
	
	public GUISkin customSkin;
	
	private bool isMove = false;

	void OnGUI() {

		GUI.skin = customSkin;
		dimensionRect = GUILayout.Window(4, dimensionRect, WindowFunction, string.Empty);
	}
	
	void WindowFunction (int windowID) {
		GUILayout.BeginVertical();
		GUILayout.Label("Bust: \t\t\t"+ParaDig.newBU.ToString("F2"));
		GUILayout.Label("Under Bust: \t"+ParaDig.newUBU.ToString("F2"));
		GUILayout.Label("Waist: \t\t"+ParaDig.newWA.ToString("F2"));
		GUILayout.Label("Hip: \t\t\t"+ParaDig.newHI.ToString("F2"));
		GUILayout.Label("Neck Girth: \t"+ParaDig.newNG.ToString("F2"));
		GUILayout.Label("Body Height: "+ParaDig.newBH.ToString("F2"));
		GUILayout.Label("Inside Leg: \t"+ParaDig.newIN.ToString("F2"));
		GUILayout.Label("Shoulder: \t"+ParaDig.newSH.ToString("F2"));
		GUILayout.EndVertical();
		GUI.DragWindow ();
	}

	void Start () {
	
	}
	
	void Update () {
		// A non-zero width means layout has run. The window is moved to the right edge once, and
		// isMove stops later frames from undoing a drag.
		if(dimensionRect.width != 0 && !isMove) {
			dimensionRect.Set(Screen.width - dimensionRect.width, 
			                  0, 
			                  dimensionRect.width,
			                  dimensionRect.height);
			isMove = true;
		}
		if(!GetComponent<DimensionBox>().enabled) {
			isMove = false;
		}
	}
}
