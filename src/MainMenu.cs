/*
 * The main menu, the start of the program: 'Female' and 'Male' load a body-model set, stepping its
 * loader one step a frame while the progress bar names each file, then open the parameter window
 * on the middle model; 'Open' shows the path dialog, 'Export' writes the figure to an OBJ file and
 * 'Credits' shows the credits. The menu is hidden while a set loads.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {

	public static RectStruc menuRect = new RectStruc(Screen.width/2,
	                                                 Screen.height*3/8,
	                                                 Screen.width/2,
	                                                 Screen.height/2);

	public GUISkin customSkin;

	private IEnumerator loader;

	void OnGUI() {
		GUI.skin = customSkin;
		GUILayout.BeginArea(menuRect.rect);
		if(GUILayout.Button("Female")) {
			load(ReadDB.ReadDBFemale());
		}
		if(GUILayout.Button("Male")) {
			load(ReadDB.ReadDBMale());
		}
		if(GUILayout.Button("Open")) {
			CreateMeshObject.loadFileRect.show();
		}
		if(GUILayout.Button("Export")) {
			ObjExporter.ExportObjFile(transform);
		}
		if(GUILayout.Button("Credits")) {
			GetComponent<CreditBox>().enabled = true;
		}
		GUILayout.EndArea();
	}

	void load(IEnumerator dbLoader) {
		loader = dbLoader;
		menuRect.hide();
		GetComponent<ProgressBar>().enabled = true;
	}

	void Start () {
		menuRect.show();
	}

	void Update () {
		if(loader == null) {
			return;
		}
		if(loader.MoveNext()) {
			ProgressBar.progress = (string)loader.Current;
		} else {
			loader = null;
			GetComponent<ProgressBar>().enabled = false;
			ParaDig.initNewPara();
			ParaDig.isChanged = true;
			GetComponent<ParaDig>().enabled = true;
			GetComponent<ParaDigUndo>().enabled = true;
			GetComponent<DimensionBox>().enabled = true;
			menuRect.show();
		}
	}
}
