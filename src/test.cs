/*
 * Shows the persistent data path and three static strings as stacked labels over the whole screen,
 * and writes the same path into the attached GUIText.
 */
using UnityEngine;

public class test : MonoBehaviour {
		public GUISkin myGUISkin;
		public static string dataPath;
		public static string exportPath;
		public static string writeMessage;
		public static string checkMessage;
		void OnGUI() {
			GUI.skin = myGUISkin; 
			string path = Application.persistentDataPath;
			GUI.depth = 0;
			GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
			GUILayout.Label(path);
			// These show whatever other code has stored in the statics.
			GUILayout.Label(exportPath);
			GUILayout.Label(writeMessage);
			GUILayout.Label(checkMessage);
			GUILayout.EndArea();
		}
	// Use this for initialization
	void Start () {
		GUIText textOut = GetComponent<GUIText>();
		// A sixteenth of the screen width, e.g. 60 on a 960-pixel screen.
		textOut.fontSize = Screen.width / 16;
		textOut.text = Application.persistentDataPath;
		dataPath = Application.persistentDataPath;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
