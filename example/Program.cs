/*
 * The start: the host's part, which a scene file does in the engine. It creates the GameObjects,
 * adds the components, sets the fields that the inspector would (skins, blank placeholder art named
 * after its field), then runs the typed commands read from standard input.
 */
using System;
using UnityEngine;

class Example {
	/// <summary>
	/// Gives a 1 x 1 texture that is used only for its name: the stub GUI lists an image or texture
	/// button by that name, so a command such as "click leftArrow" can find it.
	/// </summary>
	static Texture2D Art(string name) {
		Texture2D art = new Texture2D(1, 1);
		art.name = name;
		return art;
	}

	static void Main() {
		// The skins are shared objects. ParaDig and CameraInput both draw with paraSkin, and
		// CreateMeshObject, PopMsg and CreditBox all draw with popMsgSkin. UIScale gets these same
		// four skins, so anything it sets on them reaches every script that uses them.
		GUISkin mainMenuSkin = new GUISkin(), paraSkin = new GUISkin(), dimenSkin = new GUISkin(), popMsgSkin = new GUISkin();

		GameObject figure = new GameObject("Figure");
		figure.AddComponent<MeshFilter>();
		figure.AddComponent<ReadDB>();
		figure.AddComponent<MainMenu>().customSkin = mainMenuSkin;
		ProgressBar progressBar = figure.AddComponent<ProgressBar>();
		progressBar.background = Art("background");
		// Engine gives a disabled script no Start, Update or OnGUI until it is enabled. MainMenu
		// turns this bar on while a set loads, and turns on ParaDig, ParaDigUndo and DimensionBox
		// once the set has loaded.
		progressBar.enabled = false;
		ParaDig paraDig = figure.AddComponent<ParaDig>();
		paraDig.leftArrow = Art("leftArrow");
		paraDig.rightArrow = Art("rightArrow");
		paraDig.lookUp = Art("lookUp");
		paraDig.lookFront = Art("lookFront");
		paraDig.lookDown = Art("lookDown");
		paraDig.customSkin = paraSkin;
		paraDig.enabled = false;
		ParaDigUndo paraDigUndo = figure.AddComponent<ParaDigUndo>();
		paraDigUndo.transparent = Art("transparent");
		paraDigUndo.undoButton = Art("undoButton");
		paraDigUndo.enabled = false;
		DimensionBox dimensionBox = figure.AddComponent<DimensionBox>();
		dimensionBox.customSkin = dimenSkin;
		dimensionBox.enabled = false;
		CameraInput cameraInput = figure.AddComponent<CameraInput>();
		cameraInput.markerImg = Art("markerImg");
		cameraInput.takePhotoBut = Art("takePhotoBut");
		cameraInput.savePhotoBut = Art("savePhotoBut");
		cameraInput.cancelPhotoBut = Art("cancelPhotoBut");
		cameraInput.customSkin = paraSkin;
		CreateMeshObject createMeshObject = figure.AddComponent<CreateMeshObject>();
		createMeshObject.player = figure.transform;
		createMeshObject.customSkin = popMsgSkin;
		PopMsg popMsg = figure.AddComponent<PopMsg>();
		popMsg.customSkin = popMsgSkin;
		popMsg.enabled = false;
		CreditBox creditBox = figure.AddComponent<CreditBox>();
		creditBox.SYNEVIA_Logo = Art("SYNEVIA_Logo");
		creditBox.OBMENIX_Logo = Art("OBMENIX_Logo");
		creditBox.customSkin = popMsgSkin;
		// Only MainMenu's 'Credits' button turns this on.
		creditBox.enabled = false;
		UIScale uiScale = figure.AddComponent<UIScale>();
		uiScale.mainMenuSkin = mainMenuSkin;
		uiScale.paraSkin = paraSkin;
		uiScale.dimenSkin = dimenSkin;
		uiScale.popMsgSkin = popMsgSkin;

		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.transform.position = new Vector3(0, 1, -10);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<PinchZoom>();
		mainCamera.AddComponent<PinchMove>().camera = mainCamera.transform;
		paraDig.cameraTrans = mainCamera.transform;

		GameObject touchPad = new GameObject("TouchPad");
		touchPad.AddComponent<GUITexture>();
		// Engine sends OnMouseDown and OnMouseDrag only to an object whose GUITexture pixelInset
		// holds the mouse, so this pad hears nothing until its pixelInset is set.
		touchPad.AddComponent<TouchControl>().player = figure.transform;

		GameObject debug = new GameObject("Debug");
		debug.AddComponent<GUIText>();
		debug.AddComponent<test>();

		// Runs and prints one frame, then runs one command, one frame and one screen for each
		// input line until input ends; the whole scene must already be built.
		Engine.Run(Console.In);
	}
}
