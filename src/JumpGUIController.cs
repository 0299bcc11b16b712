/*
 * Runs a timed up/down input sequence, one arrow per obstacle. Start builds seven up and seven
 * down arrow components on this object, laid out in a row. ActivateTurns lights the arrows
 * matching a list of obstacles, Update grades each key press or queued button press against the
 * current arrow in order, and FinishTurns fails whatever is left. Each answer appends true or
 * false to isTrueInput, and movePosition points at the next arrow to answer.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumpGUIController : SingletonBehaviour<JumpGUIController>
{

    public int movePosition;

    private bool isMoveUp;
    private bool isMoveDown;

    public event EnterJumpEventHandler EnterJumpTutorial;

    /// <summary>
    /// Slot index k is drawn at linePosition k - 3, so slot 3 is the middle of the row and slots 0
    /// and 6 are its ends.
    /// </summary>
    private UpMoveGUI[] upMove = new UpMoveGUI[7];
    private DownMoveGUI[] downMove = new DownMoveGUI[7];

    private List<JumpGUI> activeMove = new List<JumpGUI>();

    /// <summary>
    /// One entry per graded arrow, in obstacle order, true for a matching answer.
    /// </summary>
    public List<bool> isTrueInput = new List<bool>();
    /// <summary>
    /// Per obstacle, true when it needs an up answer; its count is the length of the sequence.
    /// </summary>
    private List<bool> isUpArray = new List<bool>();

    public MovesState moveState = MovesState.deactive;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < upMove.Length; i++)
        {
            upMove[i] = gameObject.AddComponent<UpMoveGUI>();
            upMove[i].linePosition = i - 3;
        }

        for (int i = 0; i < downMove.Length; i++)
        {
            downMove[i] = gameObject.AddComponent<DownMoveGUI>();
            downMove[i].linePosition = i - 3;
        }
    }    

    public void ActivateTurns(List<Engel> engels)
    {
        // The lists are replaced, so an empty obstacle list still resets them and movePosition but
        // leaves moveState unchanged.
        movePosition = 0;
        isTrueInput = new List<bool>();
        activeMove = new List<JumpGUI>();
        isUpArray = new List<bool>();
        if (engels.Count > 0)
        {

            for (int k = 0; k < engels.Count; k++)
            {
                Engel engel = engels[k];
                // An obstacle whose IsAlt is true needs an up arrow; any other needs a down arrow.
                if (engel.IsAlt == false)
                {
                    isUpArray.Add(false);
                }
                else
                {
                    isUpArray.Add(true);
                }
            }
            // Arrows take every other slot and are centred on the row: 4 obstacles use slots
            // 0,2,4,6; 3 use 1,3,5; 2 use 2,4. Any other count activates no arrow, and so no input
            // is taken.
            for (int i = 0; i < isUpArray.Count; i++)
            {
                if (isUpArray[i])
                {
                    if (isUpArray.Count == 4)
                    {
                        upMove[i * 2].ObjectState = JumpGUI.State.active;
                        activeMove.Add(upMove[i * 2]);
                    }
                    else if (isUpArray.Count == 3)
                    {
                        upMove[1 + i * 2].ObjectState = JumpGUI.State.active;
                        activeMove.Add(upMove[1 + i * 2]);
                    }
                    else if (isUpArray.Count == 2)
                    {
                        upMove[2 + i * 2].ObjectState = JumpGUI.State.active;
                        activeMove.Add(upMove[2 + i * 2]);
                    }
                }
                else
                {
                    if (isUpArray.Count == 4)
                    {
                        downMove[i * 2].ObjectState = JumpGUI.State.active;
                        activeMove.Add(downMove[i * 2]);
                    }
                    else if (isUpArray.Count == 3)
                    {
                        downMove[1 + i * 2].ObjectState = JumpGUI.State.active;
                        activeMove.Add(downMove[1 + i * 2]);
                    }
                    else if (isUpArray.Count == 2)
                    {
                        downMove[2 + i * 2].ObjectState = JumpGUI.State.active;
                        activeMove.Add(downMove[2 + i * 2]);
                    }
                }
            }
            // With 2 to 4 obstacles every one gets an arrow, so activeMove and isUpArray have the
            // same length and movePosition indexes both.
            moveState = activeMove.Count > 0 ? MovesState.active : MovesState.deactive;
         

        }
        else
        {

        }
    }
    /// <summary>
    /// Marks every arrow not yet answered as failed, so isTrueInput ends with one entry per
    /// obstacle, shown as an arrow or not.
    /// </summary>
    public void FinishTurns()
    {
        for (int i = movePosition; i < isUpArray.Count; i++)
        {
            // Covers the case where no arrows were shown: with 5 obstacles and no answers, no
            // arrow is touched and isTrueInput gets 5 false entries.
            if (i < activeMove.Count)
            {
                activeMove[i].ObjectState = JumpGUI.State.fail;
            }
            isTrueInput.Add(false);
        }
        moveState = MovesState.deactive;
    }

    void Update()
    {

        if (moveState == MovesState.active)
        {            
            // An up answer queued by MoveUpInput counts only while the current arrow is still
            // active; key A is graded at once.
            if (Input.GetKeyDown(KeyCode.A)
                || (isMoveUp && activeMove[movePosition].ObjectState == JumpGUI.State.active)) 
            {
                if (activeMove[movePosition] is UpMoveGUI)
                {
                    activeMove[movePosition].ObjectState = JumpGUI.State.success;
                    isTrueInput.Add(true);
                }
                else 
                {
                    activeMove[movePosition].ObjectState = JumpGUI.State.fail;
                    isTrueInput.Add(false);
                }
           
                movePosition++;

                isMoveUp = false;
            }
            else if (Input.GetKeyDown(KeyCode.Z)
                || isMoveDown)
            {
                // A down answer is graded only while the current arrow is active; otherwise a
                // queued down flag stays set.
                if (activeMove[movePosition].ObjectState == JumpGUI.State.active)
                {
                    if (activeMove[movePosition] is DownMoveGUI)
                    {
                        activeMove[movePosition].ObjectState = JumpGUI.State.success;
                        isTrueInput.Add(true);
                    }
                    else
                    {
                        activeMove[movePosition].ObjectState = JumpGUI.State.fail;
                        isTrueInput.Add(false);
                    }
                    movePosition++;

                    isMoveDown = false;
                }
            }
            // Once the last obstacle is answered, for example movePosition 4 with 4 obstacles,
            // grading stops.
            if(movePosition > isUpArray.Count-1)
            {
                moveState = MovesState.deactive;
            }
        }

    }

    /// <summary>
    /// Queues an up answer for the next Update; it is ignored while no sequence is active.
    /// </summary>
    public void MoveUpInput()
    {
        if (moveState == MovesState.active)
        {
            isMoveUp = true;
        }
    }

    public void MoveDownInput()
    {
        if (moveState == MovesState.active)
        {
            isMoveDown = true;
        }
    }

    public enum MovesState
    {
        active,
        deactive
    }

    public delegate void EnterJumpEventHandler(List<Engel> engels);
}
