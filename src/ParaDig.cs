/*
 * file name:   ParaDig.cs
 * description: Define the body parameter digging interface. It supports two-way 
 *              communication with the main logic: read parameters from the logic 
 *              part and rewrite the parameter set modified by user. Finally, it 
 *              re-creates the new 3D model and show it.
 */

using UnityEngine;
using System.Collections.Generic;

public class ParaDig : MonoBehaviour
{
    /* controls the appearance of the window */
    public static RectStruc windowRect = new RectStruc(0, 0, Screen.width / 2, Screen.height * 7 / 8);
    public static Rect hideDigRect = new Rect(Screen.height / 8, Screen.height * 7 / 8,
        Screen.height / 8, Screen.height / 8);
    public static Rect changeViewRect = new Rect(Screen.height * 2 / 8, Screen.height * 7 / 8,
        Screen.height / 8, Screen.height / 8);

    public Texture2D leftArrow; //left arrow indicate 'hide window'
    public Texture2D rightArrow;
    public Texture2D lookUp;
    public Texture2D lookFront;
    public Texture2D lookDown;
    private Texture2D hideDigImg;
    private Texture2D viewStateImg;

    private Vector2 scrollPosition = Vector2.zero;

    public GUISkin customSkin;

    /* The matrix newP is used to record the parameter set modified by user. 
     * It's also used to re-create the new model. The other parameters are
     * used to store the last modified value. The "tem" set at last is used
     * to test whether the value changed. If so, repect to the corresponding
     * matrix recording the value, and set the isChanged as true.
     */
    public static Matrix NewP;
    //body parameter
    public static double newBH, newHG, newNG, newSH;
    //upper body parameter
    public static double newSL, newBU, newUBU, newWA, newHI;
    //lower body parameter
    public static double newIN;
    //other parameter
    public static double newUBA;
    //bottom parameter
    public static double newHH, newVT, newCF, newCB, newCD;
    //arm parameter
    public static double newFR, newBR;
    public static double temBU, temUBU, temWA, temHI, temNG;
    public static double temBH, temIN, temSH;

    public static bool isChanged = false; //the flag shows that some pramater has been changed

    /* used for camera control */
    public GUITexture cameraIn;
    private bool isMove;
    private int count;
    public Transform cameraTrans;

    private enum view { up, front, down };
    private view currView;

    //init all parameters 
    void Start()
    {
        hideDigImg = leftArrow;
        currView = view.front;
        viewStateImg = lookFront;
    }

    //gui entry
    void OnGUI()
    {
        GUI.skin = customSkin;

        windowRect.rect = GUI.Window(0, windowRect.rect, WindowFunction, "Parameter Dig");
        //click to show/hide the window
        if (GUI.Button(hideDigRect, hideDigImg))
        {
            if (windowRect.isShow)
            {
                windowRect.hide();
                hideDigImg = rightArrow;
            } 
            else
            {
                windowRect.show();
                hideDigImg = leftArrow;
            }
        }

        //click to toggle 3 different view state to show the 3D model
        if (GUI.Button(changeViewRect, viewStateImg))
        {
            if (currView == view.down)
            {
                currView = view.front;
                viewStateImg = lookFront;
            } 
            else if (currView == view.front)
            {
                currView = view.up;
                viewStateImg = lookUp;
            } 
            else 
            {
                currView = view.down;
                viewStateImg = lookDown;
            }

            switch (currView)
            {
                case view.down:
                    cameraTrans.position = new Vector3(0f, 1.7f, -10f);
                    cameraTrans.eulerAngles = new Vector3(19f, 0f, 0f);
                    break;
                case view.front:
                    cameraTrans.position = new Vector3(0f, 1.0f, -10f);
                    cameraTrans.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case view.up:
                    cameraTrans.position = new Vector3(0f, 0.3f, -10f);
                    cameraTrans.eulerAngles = new Vector3(-16f, 0f, 0f);
                    break;
                default:
                    break;
            }
        }
    }

    //the gui window 
    void WindowFunction(int windowID)
    {
        //top space
        GUILayout.Label(string.Empty);
        scrollPosition = GUILayout.BeginScrollView(scrollPosition);
        GUILayout.BeginVertical();

        if (ReadDB.imported)
        {
            //slider for Bust
            GUILayout.Label("Bust");
            temBU = GUILayout.HorizontalSlider((float)newBU, (float)ReadDB.MinPara[32], (float)ReadDB.MaxPara[32]);

            //if changed, udpate the corresponding parameter
            if (temBU != newBU)
            {
                newBU = temBU;
                isChanged = true;
            }

            GUILayout.Label("Under Bust");
            temUBU = GUILayout.HorizontalSlider((float)newUBU, (float)ReadDB.MinPara[33], (float)ReadDB.MaxPara[33]);
            if (temUBU != newUBU)
            {
                newUBU = temUBU;
                isChanged = true;
            }

            GUILayout.Label("Waist");
            temWA = GUILayout.HorizontalSlider((float)newWA, (float)ReadDB.MinPara[34], (float)ReadDB.MaxPara[34]);

            if (temWA != newWA)
            {
                newWA = temWA;
                isChanged = true;
            }

            GUILayout.Label("Hip");
            temHI = GUILayout.HorizontalSlider((float)newHI, (float)ReadDB.MinPara[39], (float)ReadDB.MaxPara[39]);

            if (temHI != newHI)
            {
                newHI = temHI;
                isChanged = true;
            }

            GUILayout.Label("Neck Girth");
            temNG = GUILayout.HorizontalSlider((float)newNG, (float)ReadDB.MinPara[24], (float)ReadDB.MaxPara[24]);

            if (temNG != newNG)
            {
                newNG = temNG;
                isChanged = true;
            }

            GUILayout.Label("Body Height");
            temBH = GUILayout.HorizontalSlider((float)newBH, (float)ReadDB.MinPara[1], (float)ReadDB.MaxPara[1]);

            if (temBH != newBH)
            {
                newBH = temBH;
                isChanged = true;
            }

            GUILayout.Label("Inside Leg");
            temIN = GUILayout.HorizontalSlider((float)newIN, (float)ReadDB.MinPara[41], (float)ReadDB.MaxPara[41]);

            if (temIN != newIN)
            {
                newIN = temIN;
                isChanged = true;
            }

            GUILayout.Label("Shoulder");
            temSH = GUILayout.HorizontalSlider((float)newSH, (float)ReadDB.MinPara[27], (float)ReadDB.MaxPara[27]);

            if (temSH != newSH)
            {
                newSH = temSH;
                isChanged = true;
            }
        }

        GUILayout.Label(string.Empty);

        if (GUILayout.Button("Read by photo"))
        {
            GetComponent<ParaDig>().enabled = false;
            GetComponent<ParaDigUndo>().enabled = false;
            GetComponent<DimensionBox>().enabled = false;
            CameraInput cameraInput = new CameraInput();
            cameraInput.initCamera();
        }

        GUILayout.EndVertical();
        GUILayout.EndScrollView();
    }

    /* reset the parameter. for instance, after direct change M value. Every time
     * we re-read the M, we can get the parameter set from the logic part. Then
     * in order to complete the gui part as well, we update all the gui elements
     * at the same time.
     */
    public static void initNewPara()
    {
        windowRect.show();
        if (ReadDB.imported)
        {
            NewP = CreatNewP();
            RefreshSlider();
        }        
    }

    //update the gui elements 
    public static void RefreshSlider()
    {
        //body parameter
        newBH = NewP[1];
        newHG = NewP[23];
        newNG = NewP[24];
        newSH = NewP[27];

        //upper body parameter
        newSL = NewP[15];
        newBU = NewP[32];
        newUBU = NewP[33];
        newWA = NewP[34];
        newHI = NewP[39];

        //lower body parameter
        newIN = NewP[41];

        //other parameter
        newUBA = NewP[0];

        //bottom parameter
        newHH = NewP[2];
        newVT = NewP[3];
        newCF = NewP[4];
        newCB = NewP[5];
        newCD = NewP[6];

        //arm parameter
        newFR = NewP[7];
        newBR = NewP[8];

        //used to check change 
        temBU = newBU;
        temUBU = newUBU;
        temWA = newWA;
        temHI = newHI;
        temNG = newNG;
        temBH = newBH;
        temIN = newIN;
        temSH = newSH;
    }

    /* Read all parameters from database and store them in the Matrix NewP.
     */
    public static Matrix CreatNewP()
    {
        int midModel = ReadDB.midModel;
        Matrix NewP = new Matrix(ReadDB.lengthP, 1);

        for (int i = 0; i < ReadDB.lengthP; i++)
        {
            NewP[i] = ReadDB.Parameter[i, midModel];
        }

        return NewP;
    }

    //called every frame
    void Update()
    {
        //if the flag is true, the 3D mesh should be re-created.
        if (isChanged)
        {
            count += 1;
            isChanged = false; //set the flag as false 
            ReadNewPara();
            Matrix Par = ShiftPara(NewP);
                        
            Matrix NodeNew = ReadDB.R * Par;            
            NodeNew = NodeNew + ReadDB.e;
            Matrix vertex = ReadDB.PC * NodeNew;
            vertex = vertex + ReadDB.Mean;
            CalNewModel(vertex);
        }
    }

    //recreate the 3D model. Copy from ReadDB.cs mainly. 
    void CalNewModel(Matrix node)
    {
        MeshFilter mf = GetComponent<MeshFilter>();

        mf.mesh.Clear();
        List<Vector3> nodeArray = new List<Vector3>();
        for (int i = 0; i < node.rows; i += 3)
        {
            nodeArray.Add(new Vector3((float)node[i], (float)node[i + 1], (float)node[i + 2]));
        }

        mf.mesh.vertices = nodeArray.ToArray();
        mf.mesh.triangles = ReadDB.triangles.ToArray();
        mf.mesh.RecalculateNormals();
        
        nodeArray.Clear();
    }

    //make matrix A 
    Matrix ShiftPara(Matrix CPara)
    {
        Matrix A = new Matrix(ReadDB.choseno, 1);
        int j = 0;

        A[j++] = CPara[32];
        A[j++] = CPara[33];
        A[j++] = CPara[34];
        A[j++] = CPara[39];
        A[j++] = CPara[24];
        A[j++] = CPara[1];
        A[j++] = CPara[41];
        A[j++] = CPara[27];

        return A;
    }

    //read parameter from gui elements 
    void ReadNewPara()
    {
        //body parameter
        NewP[1] = newBH;
        NewP[23] = newHG;
        NewP[24] = newNG;
        NewP[27] = newSH;

        //upper body parameter
        NewP[15] = newSL;
        NewP[32] = newBU;
        NewP[33] = newUBU;
        NewP[34] = newWA;
        NewP[39] = newHI;

        //lower body parameter
        NewP[41] = newIN;

        //other parameter
        NewP[0] = newUBA;

        //bottom parameter
        NewP[2] = newHH;
        NewP[3] = newVT;
        NewP[4] = newCF;
        NewP[5] = newCB;
        NewP[6] = newCD;

        //arm parameter
        NewP[7] = newFR;
        NewP[8] = newBR;

    }
}
