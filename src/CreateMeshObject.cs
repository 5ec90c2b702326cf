/*
 * Builds a triangle mesh from Wavefront OBJ text and shows it on this object's MeshFilter. Start
 * loads the "f1" TextAsset from Resources and turns player 180° about y. OnGUI offers a path field
 * whose OK button loads a file from disk instead, and reports problems by setting PopMsg.text and
 * enabling PopMsg. Both parsers keep only "v " and "f " lines, collect vertices and zero-based
 * indices, and hand the result to ShowMesh.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Globalization;

public class CreateMeshObject : MonoBehaviour {

	public Transform player;
	public GUISkin customSkin;
	
	private string loadPath = "/sdcard/f1.obj";

	public static RectStruc loadFileRect = new RectStruc(0, 0,
	                                                    Screen.width, Screen.height);
	
	void OnGUI() {
		// Lower GUI.depth draws on top, so this panel sits above DrawCam's depth 2.
		GUI.depth = 0;
		GUI.skin = customSkin;
		GUILayout.BeginArea(loadFileRect.rect);
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical("box");
		GUILayout.Label("Please enter model file path:");
		loadPath = GUILayout.TextField (loadPath);
		if(GUILayout.Button("OK")) {
			// The panel is hidden before validation, whatever the outcome.
			loadFileRect.hide ();
			// Exact, case-sensitive comparison: ".OBJ" is rejected.
			if(Path.GetExtension(loadPath) != ".obj") {
				PopMsg.text = loadPath + " is an invalid path!";
				GetComponent<PopMsg>().enabled = true;
			} else {
				Mesh mm = populateMeshStruct(loadPath);
				if(mm != null) {
					ShowMesh( mm );
				}
			}
		}
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Copies vertices and triangles into a fresh Mesh owned by the MeshFilter. Vertices are set
	/// before triangles so every index refers to an existing vertex, and normals are rebuilt from
	/// the new faces.
	/// </summary>
	void ShowMesh (Mesh mm)	{
		MeshFilter mf = GetComponent<MeshFilter>();
		Mesh mesh = new Mesh();
		mf.mesh = mesh;
		mesh.Clear();

		mesh.vertices = mm.vertices;
		mesh.triangles = mm.triangles;
		mesh.RecalculateNormals();
	}
	

	void Start () {
		Mesh mm = populateMeshFromResources("f1");
		ShowMesh(mm);
		player.eulerAngles = new Vector3(0f, 180f, 0f);
	}
	
	Mesh populateMeshFromResources(string filePath) {
		//create a new mesh
		Mesh mm = new Mesh ();
		mm.Clear();

		//create 2 array-lists
		List<Vector3> Verts = new List<Vector3>();
		List<int> Inds = new List<int>();

		//load mesh data from file
		TextAsset textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		StringReader reader = new StringReader(textAsset.text);

		char[] delimiterChars = {' '};
		for (string line = reader.ReadLine(); line != null; line = reader.ReadLine()) {
			if (line.StartsWith("f ") || line.StartsWith("v ")) {
				line = line.Trim ();
				// Without RemoveEmptyEntries, tokens must be single-space separated. Only the
				// first three face indices are read, and each must be a plain integer, with no "/"
				// parts.
				string[] splitArray = line.Split(delimiterChars, 50);
				
				switch (splitArray[0])
				{
				case "v":
					Verts.Add(new Vector3(Convert.ToSingle(splitArray[1], CultureInfo.InvariantCulture),			//x
					                     Convert.ToSingle(splitArray[2], CultureInfo.InvariantCulture),			//y
					                     Convert.ToSingle(splitArray[3], CultureInfo.InvariantCulture)));			//z
					break;
					
				case "f":
					// OBJ indices start at 1, while Unity's triangle array starts at 0.
					Inds.Add(Convert.ToInt32(splitArray[1]) - 1);
					Inds.Add(Convert.ToInt32(splitArray[2]) - 1);
					Inds.Add(Convert.ToInt32(splitArray[3]) - 1);				
					break;		
				}
			}
		}
		
		//assign data to arrays as required by Untiy
		mm.vertices = Verts.ToArray();
		mm.triangles = Inds.ToArray();
		Debug.Log (Verts.Count);

		return mm;
	}

	/// <summary>
	/// Returns null after reporting a missing file or an over-long line; OnGUI checks for that null
	/// before showing anything.
	/// </summary>
	Mesh populateMeshStruct(string filePath) {
		//create a new mesh
		Mesh mm = new Mesh ();
		mm.Clear();
		
		//create 2 array-lists
		List<Vector3> Verts = new List<Vector3>();
		List<int> Inds = new List<int>();

		//load mesh data from file
		if(!File.Exists(filePath)) {
			PopMsg.text = loadPath + " does not exists!";
			GetComponent<PopMsg>().enabled = true;
			return null;
		}
		StreamReader strmRdr = File.OpenText(filePath);
		
		string fileData  = strmRdr.ReadToEnd();
		strmRdr.Close();
		
		StringReader reader = new StringReader(fileData);
		
		char[] delimiterChars = {' '};

		for (string line = reader.ReadLine(); line != null; line = reader.ReadLine()) {

			if (line.StartsWith("f ") || line.StartsWith("v ")) {
				line = line.Trim ();
				// InvariantCulture is used when parsing coordinates (below), so "." is the decimal
				// mark on any device locale.
				string[] splitArray = line.Split(delimiterChars, 50, StringSplitOptions.RemoveEmptyEntries);
				// More than six tokens, meaning the keyword plus five values, fails the whole
				// load, so faces can have at most five vertices.
				if(splitArray.Length>6) {
					PopMsg.text = loadPath + " is wrong format!";
					GetComponent<PopMsg>().enabled = true;
					return null;
				}

				switch (splitArray[0])
				{
				case "v":
					Verts.Add(new Vector3(Convert.ToSingle(splitArray[1], CultureInfo.InvariantCulture),			//x
					                      Convert.ToSingle(splitArray[2], CultureInfo.InvariantCulture),			//y
					                      Convert.ToSingle(splitArray[3], CultureInfo.InvariantCulture)));			//z
					break;
					
				case "f":
					// Fan triangulation around the first vertex. "f 1 2 3 4" yields (0,1,2) for k
					// = 3 and (0,2,3) for k = 4.
					for(int k = 3; k < splitArray.Length; k++) {
						// Split('/')[0] keeps only the vertex index from forms such as "5/2/7".
						Inds.Add(Convert.ToInt32(splitArray[1].Split('/')[0]) - 1);
						Inds.Add(Convert.ToInt32(splitArray[k - 1].Split('/')[0]) - 1);
						Inds.Add(Convert.ToInt32(splitArray[k].Split('/')[0]) - 1);
					}
					break;
				}
			}
		}
		
		//assign data to arrays as required by Untiy
		mm.vertices = Verts.ToArray();
		mm.triangles = Inds.ToArray();
		Debug.Log (Verts.Count);

		return mm;
	}
}
