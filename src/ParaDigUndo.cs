/*
 * file name:   ParaDigUndo.cs
 * description: Add undo function to the parameter dig stage. Rather than the exact 
 *              move by move undo operation, that is undo everything after you 
 *              open the parameter dig window. We catched events(mouse down/touchBegan)
 *              on all the GUI elements in the window. When the event happened, the
 *              'undo button' would appear. You can click the button to recover to
 *              the parameter set at the last step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParaDigUndo : MonoBehaviour
{
    //controls the appearance of the undo button
    public static RectStruc undoRect = new RectStruc(
        Screen.width - Screen.height / 8, Screen.height * 7 / 8, 
        Screen.height / 8, Screen.height / 8);

    public Texture2D transparent;
    public Texture2D undoButton;

    private Stack<Matrix> cmStack = new Stack<Matrix>(); //the stack to resume the states

    private static Matrix lastP; //store the last parameter set
    private static Matrix currP; //store the current parameter set

    private bool isWinTouch; //records whether the window was toched
    private bool isClick; //record whether the parameter were changed

    private static Event E;

    void OnGUI()
    {
        GUI.depth = 0;
        E = Event.current;
        if (E.type == EventType.MouseDown && ParaDig.windowRect.rect.Contains(E.mousePosition))
        {
            isWinTouch = true;
            if (lastP == null)
                lastP = ParaDig.NewP.Duplicate();

            print(lastP.rows);
            print("Event MouseDown Panel");
        }

        if (E.type == EventType.MouseUp && isWinTouch)
        {
            isWinTouch = false;
            isClick = true;
            print(cmStack.Count);
            print("Event MouseUp Panel");
        }

        //show and hide undoButton
        if (cmStack.Count == 0)
        {
            undoRect.hide();
        } 
        else if (!undoRect.isShow)
        {
            undoRect.show();
        }

        if (GUI.Button(undoRect.rect, undoButton))
        {
            //pop the stack
            ParaDig.NewP = cmStack.Pop();
            lastP = ParaDig.NewP.Duplicate(); //Dup the current stack node
            ParaDig.RefreshSlider();
            //update the model
            ParaDig.isChanged = true;
        } 
    }

    //init
    void Start () {
	
	}
	
	//called every frame
	void Update () {
        if (isClick && !ParaDig.isChanged)
        {
            isClick = false;
            currP = ParaDig.NewP.Duplicate();
            //prevent from pushing the data same as the last one in the stack
            if (lastP != currP)
            {
                cmStack.Push(lastP); //new node, push into
                lastP = currP;                
            }

        }
	}
}
