/*
 * Runs a photo-based body measuring flow in Unity's immediate-mode GUI. initCamera creates a
 * "DeviceCamera" object that carries DrawCam and starts the shared static webCamTexture. The take,
 * save and cancel buttons pause, stop or resume that feed and switch which button rects are shown.
 * After a save, the first window reads the body height and turns the vertical gap between two
 * draggable horizontal markers into a cm-per-pixel ratio. The second window multiplies later
 * marker gaps by that ratio and writes each result into ParaDig's static fields. Confirm calls
 * stopCam and enables ParaDig, ParaDigUndo and DimensionBox.
 */
using UnityEngine;

public class CameraInput : MonoBehaviour {

	/// <summary>
	/// Static initializers run once, when the class is first used, so every rect here is fixed to
	/// the screen size at that moment. Screen.width and Screen.height are ints, so the divisions
	/// truncate. On a 1080x1920 portrait screen a button is 240 px square at x = 840, y = 1680.
	/// </summary>
	public static RectStruc  takePhotoRect = new RectStruc(Screen.width - Screen.height/8,
	                                                       Screen.height*7/8,
	                                                       Screen.height/8,
	                                                       Screen.height/8);
	public static RectStruc  savePhotoRect = new RectStruc(Screen.width - 2*Screen.height/8,
	                                                       Screen.height*7/8,
	                                                       Screen.height/8,
	                                                       Screen.height/8);
	/// <summary>
	/// Shares takePhotoRect's spot; takePhoto and retakePhoto show only one of the two at a time.
	/// </summary>
	public static RectStruc cancelPhotoRect = new RectStruc(Screen.width - Screen.height/8,
	                                                        Screen.height*7/8,
	                                                        Screen.height/8,
	                                                        Screen.height/8);
	
	/// <summary>
	/// Both step windows start from this rect: x is one eighth of the screen height, y is
	/// mid-height, and the width runs nearly to the right edge.
	/// </summary>
	public static RectStruc     drawWin1Rect = new RectStruc(Screen.height/8,
	                                                         Screen.height*4/8,
	                                                         Screen.width - Screen.height/8,
	                                                         Screen.height*4/8);
	public static RectStruc     drawWin2Rect = new RectStruc(Screen.height/8,
	                                                         Screen.height*4/8,
	                                                         Screen.width - Screen.height/8,
	                                                         Screen.height*4/8);
	/// <summary>
	/// Float division keeps the fraction: 1080 / 25 = 43.2. The up and down markers start 10 widths
	/// (432 px) either side of the centre row, so they begin 864 px apart.
	/// </summary>
	public static float markerWidth = Screen.width/25.0f;
	public static RectStruc		markerURect = new RectStruc(0,
	                                                        Screen.height/2 + markerWidth*10,
	                                                        Screen.width, 
	                                                        markerWidth);
	public static RectStruc		markerDRect = new RectStruc(0,
	                                                        Screen.height/2 - markerWidth*10,
	                                                        Screen.width, 
	                                                        markerWidth);
	public static RectStruc		markerLRect = new RectStruc(Screen.width/2 + markerWidth*10, 
	                                                        0, 
	                                                        markerWidth,
	                                                        Screen.height);
	public static RectStruc		markerRRect = new RectStruc(Screen.width/2 - markerWidth*10, 
	                                                        0, 
	                                                        markerWidth,
	                                                        Screen.height);

	/// <summary>
	/// Static so DrawCam and the static stopCam can reach it; it stays null until initCamera runs.
	/// </summary>
	public static WebCamTexture webCamTexture;
	public Texture2D markerImg;
	public GameObject CamObj;
	public GUITexture CamTexture;
	public Texture2D takePhotoBut, savePhotoBut, cancelPhotoBut;
	/// <summary>
	/// One drag flag per marker. Each is set on a MouseDown inside that marker and cleared on
	/// MouseUp.
	/// </summary>
	private bool isDragMarkerU = false;
	private bool isDragMarkerD = false;
	private bool isDragMarkerL = false;
	private bool isDragMarkerR = false;
	public GUISkin customSkin;
    private Vector2 scrollPosition1 = Vector2.zero;
    private Vector2 scrollPosition2 = Vector2.zero;
	private string heightStr = string.Empty;
	private string caution = "\t\t\t\t";
	private float BH; // body height
	private float SH; // shoulder
	private float IN; // inside leg
	private float WA; // waist
	private float NG; // neckgirth
	private float HI; // hip
	/// <summary>
	/// Stays 1.0 until step 1 succeeds, so any measurement taken before then is in raw pixels.
	/// </summary>
	private float HPRatio = 1.0f; // height/pixel

	/// <summary>
	/// OnGUI runs for every GUI event (layout, repaint, input), and a GUI.Button returns true only
	/// on the event that completes a click.
	/// </summary>
	void OnGUI() {
		GUI.skin = customSkin;
		Event e = Event.current;

		if(GUI.Button(takePhotoRect.rect, takePhotoBut)) {
			takePhoto();
		}
		if(GUI.Button(savePhotoRect.rect, savePhotoBut)) {
			savePhoto();
		}
		if(GUI.Button(cancelPhotoRect.rect, cancelPhotoBut)) {
			retakePhoto();
		}
		GUI.DrawTexture(markerURect.rect, markerImg);
		// The hit test is made only on MouseDown. After that the flag, not the pointer position,
		// keeps the drag going.
		if(e.type == EventType.MouseDown && markerURect.rect.Contains(e.mousePosition)) {
			isDragMarkerU = true;
		}
		if(isDragMarkerU) {
			if(e.type == EventType.MouseUp) {
				isDragMarkerU = false;
			}
			// Keeps the marker centred on the pointer's y and pinned at x = 0. The MouseUp event
			// itself still applies this last move before dragging stops.
			markerURect.rect = new Rect(0, e.mousePosition.y - markerURect.rect.height/2,
			                            markerURect.rect.width, markerURect.rect.height);
			print(markerURect.rect.y);
		}

		GUI.DrawTexture(markerDRect.rect, markerImg);
		if(e.type == EventType.MouseDown && markerDRect.rect.Contains(e.mousePosition)) {
			isDragMarkerD = true;
		}
		if(isDragMarkerD) {
			if(e.type == EventType.MouseUp) {
				isDragMarkerD = false;
			}
			markerDRect.rect = new Rect(0, e.mousePosition.y - markerDRect.rect.height/2,
			                            markerDRect.rect.width, markerDRect.rect.height);
			print(markerDRect.rect.y);
		}
		
		GUI.DrawTexture(markerLRect.rect, markerImg);
		if(e.type == EventType.MouseDown && markerLRect.rect.Contains(e.mousePosition)) {
			isDragMarkerL = true;
		}
		if(isDragMarkerL) {
			if(e.type == EventType.MouseUp) {
				isDragMarkerL = false;
			}
			// The vertical markers copy the horizontal logic but move only along x, with y held at
			// 0.
			markerLRect.rect = new Rect(e.mousePosition.x - markerLRect.rect.width/2, 0,
			                            markerLRect.rect.width, markerLRect.rect.height);
			print(markerLRect.rect.x);
		}
		
		GUI.DrawTexture(markerRRect.rect, markerImg);
		if(e.type == EventType.MouseDown && markerRRect.rect.Contains(e.mousePosition)) {
			isDragMarkerR = true;
		}
		if(isDragMarkerR) {
			if(e.type == EventType.MouseUp) {
				isDragMarkerR = false;
			}
			markerRRect.rect = new Rect(e.mousePosition.x - markerRRect.rect.width/2, 0,
			                            markerRRect.rect.width, markerRRect.rect.height);
			print(markerRRect.rect.x);
		}
		
		
		
		// Window IDs 2 and 3 are kept apart from DimensionBox (4) and CreditBox (5), because IMGUI
		// tells windows apart by ID. The returned rect carries any drag or resize into the next
		// frame.
		drawWin1Rect.rect = GUILayout.Window(2, drawWin1Rect.rect, drawWin1Func, "Draw Tools");
		drawWin2Rect.rect = GUILayout.Window(3, drawWin2Rect.rect, drawWin2Func, "Draw Tools");
	}

    /// <summary>
    /// Step 1 window. Next takes effect only once the height text parses. It then hides this
    /// window, shows the second window and the vertical markers, and publishes the height to
    /// ParaDig.
    /// </summary>
    void drawWin1Func (int windowID) {
		GUILayout.Label(string.Empty);
        scrollPosition1 = GUILayout.BeginScrollView(scrollPosition1);
		GUILayout.BeginVertical();
		GUILayout.Label("Step1: Enter body height(cm)");
		// Input is capped at 10 characters.
		heightStr = GUILayout.TextField (heightStr, 10);
		GUILayout.Label("Step2: Mark body height in photo");
		GUILayout.Label("(Drag the lines)");
		if(GUILayout.Button("Next")) {
			// Parsing uses the current culture. On failure TryParse sets BH to 0, and only the
			// caution text changes.
			if(float.TryParse(heightStr, out BH)) {
				drawWin1Rect.hide();
				drawWin2Rect.show ();
				markerLRect.show();
				markerRRect.show();
				GetComponent<DimensionBox>().enabled = true;
				// Example: BH = 170 with the markers 850 px apart gives HPRatio = 0.2 cm per
				// pixel. If the markers share a y, the float division gives infinity and does not
				// throw.
				float temPixel = markerURect.rect.y - markerDRect.rect.y;
				if(temPixel < 0)
					temPixel = -temPixel;
				HPRatio = BH/temPixel;
				print(HPRatio);
				ParaDig.temBH = BH;
				ParaDig.newBH = BH;
				ParaDig.isChanged = true;
				caution = string.Empty;
			} else {
				caution = "Please enter body height!";
			}
		}
		GUILayout.Label(caution);
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUI.DragWindow ();
	}
	
	/// <summary>
	/// Step 3 window. Each OK button measures the current marker positions, so the user moves the
	/// markers before pressing each one.
	/// </summary>
	void drawWin2Func (int windowID) {
		GUILayout.Label(string.Empty);
		scrollPosition2 = GUILayout.BeginScrollView(scrollPosition2);
		GUILayout.BeginVertical();
		GUILayout.Label("Step3: Mark other body parts");
		GUILayout.BeginHorizontal();
		GUILayout.Label("Waist ");
		if(GUILayout.Button("OK", GUILayout.ExpandWidth(false))) {
			// Width-type measures use the horizontal gap between the left and right markers. For
			// example, 200 px × 0.2 = 40 cm. The value goes into both temWA and newWA, and
			// isChanged is raised.
			float temPixel = markerLRect.rect.x - markerRRect.rect.x;
			temPixel = Mathf.Abs(temPixel);
			WA = HPRatio * temPixel;
			ParaDig.temWA = WA;
			ParaDig.newWA = WA;
			ParaDig.isChanged = true;
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label("Hip ");
		if(GUILayout.Button("OK", GUILayout.ExpandWidth(false))) {
			float temPixel = markerLRect.rect.x - markerRRect.rect.x;
			temPixel = Mathf.Abs(temPixel);
			HI = HPRatio * temPixel;
			ParaDig.temHI = HI;
			ParaDig.newHI = HI;
			ParaDig.isChanged = true;
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label("Neck Girth");
		if(GUILayout.Button("OK", GUILayout.ExpandWidth(false))) {
			float temPixel = markerLRect.rect.x - markerRRect.rect.x;
			temPixel = Mathf.Abs(temPixel);
			NG = HPRatio * temPixel;
			ParaDig.temNG = NG;
			ParaDig.newNG = NG;
			ParaDig.isChanged = true;
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label("Inside Leg");
		if(GUILayout.Button("OK", GUILayout.ExpandWidth(false))) {
			// Inside leg reuses the two horizontal markers, so it reads a vertical gap like body
			// height does.
			float temPixel = markerURect.rect.y - markerDRect.rect.y;
			temPixel = Mathf.Abs(temPixel);
			IN = HPRatio * temPixel;
			ParaDig.temIN = IN;
			ParaDig.newIN = IN;
			ParaDig.isChanged = true;
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label("Shoulder");
		if(GUILayout.Button("OK", GUILayout.ExpandWidth(false))) {
			float temPixel = markerLRect.rect.x - markerRRect.rect.x;
			temPixel = Mathf.Abs(temPixel);
			SH = HPRatio * temPixel;
			ParaDig.temSH = SH;
			ParaDig.newSH = SH;
			ParaDig.isChanged = true;
		}
		GUILayout.EndHorizontal();

		// Tears down the camera UI first, then hands control to the editing components.
		if(GUILayout.Button("Confirm")) {
			stopCam();
			GetComponent<ParaDig>().enabled = true;
			GetComponent<ParaDigUndo>().enabled = true;
			GetComponent<DimensionBox>().enabled = true;
		}
		
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUI.DragWindow ();
	}

	/// <summary>
	/// Assigns webCamTexture before DrawCam is added, because DrawCam's OnGUI reads its size on
	/// every call.
	/// </summary>
	public void initCamera() {
		CamObj = new GameObject("DeviceCamera");
		CamTexture = CamObj.AddComponent<GUITexture>();
		webCamTexture = new WebCamTexture();
		webCamTexture.Play();
		CamObj.AddComponent<DrawCam>();
		// The added GUITexture is scaled to zero; the visible feed is the one DrawCam paints
		// through GUI.DrawTexture.
		CamObj.transform.localScale = new Vector3(0, 0);
		
		takePhotoRect.show();
	}

	// called when press takePhoto
	private void takePhoto() {
		// Pause freezes the last frame on screen so the user can decide to save or retake.
		webCamTexture.Pause();
		
		takePhotoRect.hide();
		savePhotoRect.show();
		cancelPhotoRect.show();
	}
	
	private void savePhoto() {
		// Copies the paused frame's pixels into a new texture sized like the camera image.
		Texture2D photo = new Texture2D(webCamTexture.width, webCamTexture.height);
		photo.SetPixels(webCamTexture.GetPixels());
		photo.Apply();


		cancelPhotoRect.hide();
		savePhotoRect.hide();
		
		drawWin1Rect.show ();
		markerURect.show();
		markerDRect.show();

		
		webCamTexture.Stop();
	}
	
	// called when press cancel in photo
	private void retakePhoto() {
		// Resumes the live feed from the paused state.
		webCamTexture.Play();
		takePhotoRect.show();
		cancelPhotoRect.hide();
		savePhotoRect.hide();
	}

	/// <summary>
	/// Static so other components can end the camera step. Needs webCamTexture set, since Stop is
	/// called on it directly.
	/// </summary>
	public static void stopCam() {
		webCamTexture.Stop();
		
		takePhotoRect.hide();
		cancelPhotoRect.hide();
		savePhotoRect.hide();
		
		drawWin1Rect.hide();
		drawWin2Rect.hide();
		
		markerURect.hide();
		markerDRect.hide();
		markerLRect.hide();
		markerRRect.hide();

		// GameObject.Find sees only active objects, and Destroy takes effect at the end of the
		// frame. The null check covers an object that is already gone.
		GameObject camera = GameObject.Find("DeviceCamera");

		if (camera != null) {
			Destroy(camera);
		}
	}

	void Update () {
	}
}
