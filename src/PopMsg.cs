/*
 * Draws a box at the centre of the screen showing the static text. Its Close button disables this
 * component, which stops the box until the component is enabled again.
 */
using UnityEngine;

/* Pop up the message box with given text. */
public class PopMsg : MonoBehaviour {
    public static string text;

    public GUISkin customSkin;

    void OnGUI()
    {
        GUI.depth = 0;
        GUI.skin = customSkin;
        // FlexibleSpace on both sides of each group centres the box within a full-screen area.
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical("box");
        GUILayout.Box(text, GUILayout.MaxWidth(Screen.width));
        if (GUILayout.Button("Close"))
        {
            GetComponent<PopMsg>().enabled = false;
        }
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.EndArea();
    }

    void Start()
    {

    }

    void Update()
    {
    }
}
