/*
 * Shows the persistent data path and three static strings as stacked labels over the whole screen,
 * and writes the same path into the attached GUIText.
 */
using UnityEngine;

public class test : MonoBehaviour {
		public GUISkin myGUISkin;
		public static string str1;
		public static string str2;
		public static string str3;
		public static string str4;
		void OnGUI() {
			GUI.skin = myGUISkin; 
			string path = Application.persistentDataPath;
			GUI.depth = 0;
			GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
			GUILayout.Label(path);
			// These show whatever other code has stored in the statics.
			GUILayout.Label(str2);
			GUILayout.Label(str3);
			GUILayout.Label(str4);
			GUILayout.EndArea();
		}
	// Use this for initialization
	void Start () {
		GUIText textOut = GetComponent<GUIText>();
		// A sixteenth of the screen width, e.g. 60 on a 960-pixel screen.
		textOut.fontSize = Screen.width / 16;
		textOut.text = Application.persistentDataPath;
		str1 = Application.persistentDataPath;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
