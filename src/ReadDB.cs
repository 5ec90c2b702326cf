/*
 * Loads the female and male body-model sets from text assets under Resources into private static
 * fields, then copies one set into public statics that the rest of the program reads. Both loaders
 * are coroutines that yield the name of each asset before reading it, so a caller stepping them
 * can report progress and spread the parsing over several steps. Asset order matters: the mesh
 * file sets the row count for the component and mean files, and the component file sets the row
 * count for the two files after it. RectStruc moves a rectangle on and off the screen, and
 * TouchControl turns a figure about its vertical axis by dragging.
 */
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System;
using UnityEngine;
public class ReadDB : MonoBehaviour {
	private string exPath = string.Empty;
	/// <summary>
	/// Female set, filled only by ReadDBFemale; the M_ fields below mirror them for the male set.
	/// </summary>
	private static int F_FileNumber;
	private static int F_lengthA;
	private static int F_PCnumber;
	private static int F_midModel;
	/// <summary>
	/// chooseDB overwrites this with F_lengthP or M_lengthP, both 47, and each parameter file must
	/// hold exactly that many lines.
	/// </summary>
	public static int lengthP = 47;
	private static int F_lengthP = 47;
	private static Matrix F_Parameter;
	private static Matrix F_PC;
	private static Matrix F_Mean;
	private static Matrix F_R;
	private static Matrix F_e;
	private static Matrix F_MaxPara;
	private static Matrix F_MinPara;
	private static List<int> F_triangles;
	private static int M_FileNumber;
	private static int M_lengthA;
	private static int M_PCnumber;
	private static int M_midModel;
	private static int M_lengthP = 47;
	/// <summary>
	/// Fixes how many values are taken from each row of f_R and m_R, so every row there must hold
	/// at least this many.
	/// </summary>
	public static int choseno = 8;
	private static Matrix M_Parameter;
	private static Matrix M_PC;
	private static Matrix M_Mean;
	private static Matrix M_R;
	private static Matrix M_e;
	private static Matrix M_MaxPara;
	private static Matrix M_MinPara;
	private static List<int> M_triangles;
	public GUIText gui;
	/// <summary>
	/// Active set, written only by chooseDB; it keeps default values (0 or null) until a loader has
	/// finished.
	/// </summary>
	public static int FileNumber;
	public static int lengthA;
	public static int PCnumber;
	public static int midModel;
	public static Matrix Parameter;
	public static Matrix PC;
	public static Matrix Mean;
	public static Matrix R;
	public static Matrix e;
	public static Matrix MaxPara;
	public static Matrix MinPara;
	public static List<int> triangles;
	public static bool F_imported;
	public static bool M_imported;
	private static ProgressBar PB;
	public static bool imported = true;
	/// <summary>
	/// Reads the six female assets in a fixed order; each yield comes before its Resources.Load, so
	/// the parsing after it runs on the next step of the enumerator.
	/// </summary>
	public static IEnumerator ReadDBFemale() {

		yield return "f_mlist"; 

		TextAsset textFile = (TextAsset) Resources.Load("f_mlist");
		StringReader fileReader = new StringReader(textFile.text);

		F_FileNumber = Convert.ToInt32(fileReader.ReadLine());

		// Integer division picks the middle model: 15 models give 7, 16 give 8.
		F_midModel = F_FileNumber/2;
		
		yield return "F";
		
		textFile = (TextAsset) Resources.Load("F");
		fileReader = new StringReader(textFile.text);
		
		// The first line sets the row count later used for f_pc and f_mA; the second says how many
		// index lines follow.
		F_lengthA = Convert.ToInt32(fileReader.ReadLine());
		F_triangles = new List<int>();
		int numOfVer = Convert.ToInt32(fileReader.ReadLine());
		for (int i = 0;i<numOfVer;i++) {
			// Indices in the file start at 1; subtracting 1 makes them start at 0, so a stored 1
			// becomes 0.
			F_triangles.Add(Convert.ToInt32(fileReader.ReadLine())-1);
		}
		
		yield return "f_P";
		
		textFile = (TextAsset) Resources.Load("f_P");
		fileReader = new StringReader(textFile.text);
		
		F_Parameter = new Matrix(F_lengthP, F_FileNumber);
		F_MaxPara = new Matrix(F_lengthP,1);
		F_MinPara = new Matrix(F_lengthP,1);
		
		int n=0;
		// One line per parameter, each with one space-separated value per model; a row "3 1 2"
		// stores max 3 and min 1 for that parameter.
		while (n<F_lengthP) {
			string txt = fileReader.ReadLine();
			double[] minMax = new double[F_FileNumber];
			string[] num = txt.Split(' ');
			for (int k=0; k< F_FileNumber; k++) {
				F_Parameter[n,k] = Convert.ToDouble(num[k], CultureInfo.InvariantCulture);
				minMax[k] = Convert.ToDouble(num[k], CultureInfo.InvariantCulture);
			}
			F_MaxPara[n] = minMax.Max();
			F_MinPara[n] = minMax.Min();
			n = n+1;
		}
		
		yield return "f_pc";
		
		textFile = (TextAsset) Resources.Load("f_pc");
		fileReader = new StringReader(textFile.text);
		// This count also sizes F_R and F_e below, so this file has to be read before theirs.
		F_PCnumber = Convert.ToInt32(fileReader.ReadLine());
		F_PC = new Matrix(F_lengthA,F_PCnumber);
		
		// Only the first F_PCnumber values of each line are read; any further values on the line
		// are ignored.
		for (int j=0; j< F_lengthA; j++) {
			string txt = fileReader.ReadLine();
			string[] num = txt.Split(' ');
			for (int k=0; k< F_PCnumber; k++) {
				F_PC[j,k] = Convert.ToDouble(num[k], CultureInfo.InvariantCulture);
			}
		}
		
		yield return "f_mA";
		
		textFile = (TextAsset) Resources.Load("f_mA");
		fileReader = new StringReader(textFile.text);
		
		F_Mean = new Matrix(F_lengthA,1);
		for (int k=0; k< F_lengthA; k++) {
			string txt = fileReader.ReadLine();
			F_Mean[k] = Convert.ToDouble(txt, CultureInfo.InvariantCulture);
		}
		
		yield return "f_R";
		
		textFile = (TextAsset) Resources.Load("f_R");
		fileReader = new StringReader(textFile.text);
		// The column count comes from choseno, not from the file.
		F_R = new Matrix(F_PCnumber,choseno);
		
		for (int j=0; j< F_PCnumber; j++) {
			string txt = fileReader.ReadLine();
			string[] num = txt.Split(' ');
			for (int k=0; k< choseno; k++) {
				F_R[j,k] = Convert.ToDouble(num[k], CultureInfo.InvariantCulture);
			}
		}
		
		yield return "f_e";
		
		textFile = (TextAsset) Resources.Load("f_e");
		fileReader = new StringReader(textFile.text);
		F_e = new Matrix(F_PCnumber,1);
		
		for (int k=0; k< F_PCnumber; k++) {
			string txt = fileReader.ReadLine();
			F_e[k] = Convert.ToDouble(txt, CultureInfo.InvariantCulture);
		}
		
		// The set is made active before F_imported turns true, so code that waits on the flag
		// finds the female data already in place.
		ReadDB.chooseDB ();
		
		ReadDB.F_imported = true;
		
		yield return "end";

	}
	/// <summary>
	/// Mirrors ReadDBFemale for the male assets, but sets the flag before activating its set;
	/// whichever loader finishes last leaves its set active.
	/// </summary>
	public static IEnumerator ReadDBMale() {
		
		yield return "m_mlist"; 
		
		TextAsset textFile = (TextAsset) Resources.Load("m_mlist");
		StringReader fileReader = new StringReader(textFile.text);
		
		M_FileNumber = Convert.ToInt32(fileReader.ReadLine());
		
		M_midModel = M_FileNumber/2;
		
		yield return "M";
		
		textFile = (TextAsset) Resources.Load("M");
		fileReader = new StringReader(textFile.text);
		
		M_lengthA = Convert.ToInt32(fileReader.ReadLine());
		M_triangles = new List<int>();
		int numOfVer = Convert.ToInt32(fileReader.ReadLine());
		for (int i = 0;i<numOfVer;i++) {
			M_triangles.Add(Convert.ToInt32(fileReader.ReadLine())-1);
		}
		
		yield return "m_P";
		
		textFile = (TextAsset) Resources.Load("m_P");
		fileReader = new StringReader(textFile.text);
		
		M_Parameter = new Matrix(M_lengthP,M_FileNumber);
		M_MaxPara = new Matrix(M_lengthP,1);
		M_MinPara = new Matrix(M_lengthP,1);
		
		int n=0;
		while (n<M_lengthP) {
			string txt = fileReader.ReadLine();
			double[] minMax = new double[M_FileNumber];
			string[] num = txt.Split(' ');
			for (int k=0; k< M_FileNumber; k++) {
				M_Parameter[n,k] = Convert.ToDouble(num[k], CultureInfo.InvariantCulture);
				minMax[k] = Convert.ToDouble(num[k], CultureInfo.InvariantCulture);
			}
			M_MaxPara[n] = minMax.Max();
			M_MinPara[n] = minMax.Min();
			n = n+1;
		}
		
		yield return "m_pc";
		
		textFile = (TextAsset) Resources.Load("m_pc");
		fileReader = new StringReader(textFile.text);
		M_PCnumber = Convert.ToInt32(fileReader.ReadLine());
		M_PC = new Matrix(M_lengthA,M_PCnumber);
		
		for (int j=0; j< M_lengthA; j++) {
			string txt = fileReader.ReadLine();
			string[] num = txt.Split(' ');
			for (int k=0; k< M_PCnumber; k++) {
				M_PC[j,k] = Convert.ToDouble(num[k], CultureInfo.InvariantCulture);
			}
		}
		
		yield return "m_mA";
		
		textFile = (TextAsset) Resources.Load("m_mA");
		fileReader = new StringReader(textFile.text);
		
		M_Mean = new Matrix(M_lengthA,1);
		for (int k=0; k< M_lengthA; k++) {
			string txt = fileReader.ReadLine();
			M_Mean[k] = Convert.ToDouble(txt, CultureInfo.InvariantCulture);
		}
		
		yield return "m_R";
		
		textFile = (TextAsset) Resources.Load("m_R");
		fileReader = new StringReader(textFile.text);
		M_R = new Matrix(M_PCnumber,choseno);
		
		for (int j=0; j< M_PCnumber; j++) {
			string txt = fileReader.ReadLine();
			string[] num = txt.Split(' ');
			for (int k=0; k< choseno; k++) {
				M_R[j,k] = Convert.ToDouble(num[k], CultureInfo.InvariantCulture);
			}
		}
		
		yield return "m_e";
		
		textFile = (TextAsset) Resources.Load("m_e");
		fileReader = new StringReader(textFile.text);
		M_e = new Matrix(M_PCnumber,1);
		
		for (int k=0; k< M_PCnumber; k++) {
			string txt = fileReader.ReadLine();
			M_e[k] = Convert.ToDouble(txt, CultureInfo.InvariantCulture);
		}
		
		print ("Male DB imported");
		
		ReadDB.M_imported = true;
		ReadDB.chooseDB (false);
		
		yield return "End";

	}
	/// <summary>
	/// Copies one set's counts and references into the public statics; choosing a set that has not
	/// loaded yet fills them with 0 and null, while lengthP stays 47.
	/// </summary>
	public static void chooseDB(bool isFemale = true) {
		if (isFemale) {
			FileNumber = F_FileNumber;
			lengthA = F_lengthA;
			PCnumber = F_PCnumber;
			midModel = F_midModel;
			lengthP = F_lengthP;
			Parameter = F_Parameter;
			PC = F_PC;
			Mean = F_Mean;
			R = F_R;
			e = F_e;
			MaxPara = F_MaxPara;
			MinPara = F_MinPara;
			triangles = F_triangles;
		} else {
			FileNumber = M_FileNumber;
			lengthA = M_lengthA;
			PCnumber = M_PCnumber;
			midModel = M_midModel;
			lengthP = M_lengthP;
			Parameter = M_Parameter;
			PC = M_PC;
			Mean = M_Mean;
			R = M_R;
			e = M_e;
			MaxPara = M_MaxPara;
			MinPara = M_MinPara;
			triangles = M_triangles;
		}
	}
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
/// <summary>
/// Keeps the home position and size apart from rect, so hide can move rect to x = Screen.width (800
/// on an 800-pixel screen), just past the right edge, and show can bring it back; new instances
/// start hidden.
/// </summary>
public class RectStruc {
	public Rect rect;
	private float width;
	private float height;
	private float x;
	private float y;
	public bool isShow;

	public RectStruc(float ix, float iy, float iwidth, float iheight) {
		this.x = ix;
		this.y = iy;
		this.width = iwidth;
		this.height = iheight;
		this.rect = new Rect();
		this.hide ();

	}
	public void show() {
		this.rect.Set(this.x, this.y, this.width, this.height);
		this.isShow = true;
	}
	public void hide() {
		this.rect.Set(Screen.width, this.y, this.width , this.height);
		this.isShow = false;
	}
}

public class TouchControl : MonoBehaviour
{
	public Transform player;
	public float rotateSpeedX = 100.0f;
	public float rotateSpeedY = 20.0f;
	public int invertPitch = -1;
	
	private float pitch;
	private float yaw;
	
	private Vector3 oRotation;
	private Vector3 currentPos;
	private Vector3 lastPos;
	private Vector3 deltaPos;
	/// <summary>
	/// Example: a 10-pixel drag to the right at speed 100, sign -1 and a 0.02 s frame changes yaw
	/// by -20 degrees.
	/// </summary>
	void OnMouseDrag()
	{
		currentPos = Input.mousePosition;
		deltaPos = currentPos - lastPos;

		yaw += deltaPos.x * rotateSpeedX * invertPitch * Time.deltaTime;
		
		// Only yaw is applied; x and z are set to zero on every drag.
		player.eulerAngles = new Vector3(0.0f, yaw, 0.0f);
		
		lastPos = currentPos;
	
	}
	/// <summary>
	/// Resetting lastPos on each press makes the first drag step count from the press point rather
	/// than from where the previous drag ended.
	/// </summary>
	void OnMouseDown() {
		lastPos = Input.mousePosition;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Starting yaw from the current orientation lets the first drag continue from it instead
		// of jumping to 0.
		oRotation = player.eulerAngles;
		pitch = oRotation.x;
		yaw = oRotation.y;
		// Stretches the attached GUITexture over the whole screen so a press anywhere reaches
		// OnMouseDown and OnMouseDrag.
		guiTexture.pixelInset = new Rect(0,0, Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
