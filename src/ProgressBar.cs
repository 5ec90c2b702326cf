/*
 * Covers the screen with a background texture and shows which file is loading, with an animated
 * row of dots.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {
    public Texture2D background;
    public static string progress;

    private string loading;
    private GUIStyle myLabel;

    void OnGUI()
    {
        // The style is rebuilt on every GUI call, with a font size of one fifteenth of the screen
        // width; a 1080-pixel width gives 72.
        myLabel = new GUIStyle(GUI.skin.label);
        myLabel.alignment = TextAnchor.MiddleCenter;
        myLabel.fontSize = Screen.width / 15;
        GUI.depth = 0;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
        GUI.Label(new Rect(0, Screen.height / 2, Screen.width, Screen.height / 10),"File " + progress + " is loading.", myLabel);
        // The dots drawn here are the value chosen in the previous GUI call.
        GUI.Label(new Rect(0, Screen.height / 5, Screen.width, Screen.height / 10),loading, myLabel);

        // Whole seconds mod 5 picks one to five dots; at 7.4 seconds, 7 % 5 = 2 gives three dots.
        switch ((int)Time.time % 5)
        {
            case 0:
                loading = ".";
                break;
            case 1:
                loading = ". .";
                break;
            case 2:
                loading = ". . .";
                break;
            case 3:
                loading = ". . . .";
                break;
            case 4:
                loading = ". . . . .";
                break;
        }
    }
}
