/*
 * Shows a credits window that is re-centred vertically each frame; its Close button disables this
 * component, which stops its OnGUI.
 */
using UnityEngine;

public class CreditBox : MonoBehaviour {

	/// <summary>
	/// Starts at zero height; GUILayout.Window grows it to fit the content.
	/// </summary>
	public static Rect creditRect = new Rect(0, 0,
	                                         Screen.width, 0);

	public GUISkin customSkin;
	public Texture SYNEVIA_Logo;
	public Texture OBMENIX_Logo;

	private Vector2 scrollPosition = Vector2.zero;

	void OnGUI() {
		GUI.skin = customSkin;
		// Window ID 5 keeps it apart from the other GUI windows.
		creditRect = GUILayout.Window(5, creditRect, WindowFunction, string.Empty);
		// Recomputed after layout so the window stays vertically centred as its height settles.
		creditRect.y = (Screen.height - creditRect.height)/2;
	}

	void WindowFunction (int windowID) {
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.Label(string.Empty);
		GUILayout.Label(SYNEVIA_Logo, GUILayout.Width(Screen.height/6), GUILayout.Height(Screen.height/6));
		GUILayout.Label(OBMENIX_Logo, GUILayout.Width(Screen.height/6), GUILayout.Height(Screen.height/6));
		GUILayout.Label(string.Empty);
		GUILayout.EndHorizontal();
		GUILayout.Label("Created by Alex Sample.");
		GUILayout.Label("Supervised by Prof. Jordan Example.");
		GUILayout.Label("2014-2015 Final Year Project.");
		GUILayout.Label("Department of Mechanical and Automation Engineering.");
		GUILayout.Label("Example University.");
		if(GUILayout.Button("Close")) {
			GetComponent<CreditBox>().enabled = false;
		}
		GUILayout.EndVertical();
	}

}
