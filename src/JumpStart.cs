/*
 * When the character enters this trigger, builds a path through the obstacles of the sibling
 * EngelMultiple, then moves the character along it each frame while the path is active. Each
 * obstacle gets a high or low waypoint depending on whether the player's recorded input for it
 * matches the obstacle's IsAlt flag, and isUpMove records the same choice per waypoint. The
 * TargetChanged handler reads isUpMove to cross-fade the character's animation whenever the
 * direction changes between consecutive waypoints.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumpStart : DecorBehaviour
{
    private JumpGUIController jumpGUIController;
    private Animation characterAnimation;
    /// <summary>
    /// One entry per waypoint, true for the high point at y 0; it ends up with one more entry than
    /// there are obstacles.
    /// </summary>
    private List<bool> isUpMove;

    private JumpPath jumpPath = new JumpPath();

    protected override void OnAwake()
    {
        base.OnAwake();

        characterAnimation = GameSystem.CharacterNode.transform.GetChild(0).GetChild(0).animation;

        jumpPath.TargetChanged += (sender, preTarget) =>
        {
            if (sender.CurrentTarget == null)
            {
                characterAnimation.CrossFade("SuperCanSafeFlight");
                return;
            }

            // Compares the new target with the previous one; an unchanged direction keeps the
            // flight animation instead of restarting a move clip.
            if (isUpMove[sender.CurrentTarget.PathIndex] == isUpMove[sender.CurrentTarget.PathIndex - 1])
            {
                characterAnimation.CrossFade("SuperCanSafeFlight");
                return;
            }

            if (isUpMove[sender.CurrentTarget.PathIndex])
            {
                characterAnimation.CrossFade("MoveUp");
            }
            else
            {
                characterAnimation.CrossFade("moveDown");
            }
        };

        jumpGUIController = GameObject.Find("JumpGUI").GetComponent<JumpGUIController>(); 
    }

    public void Update()
    {
        if (!PausableMB.CanCallUpdates(true, true) || !jumpPath.Active)
        {
            return;
        }

        // Passed by reference, so WorldMove may change it; the local is discarded afterwards.
        var remaining = Time.deltaTime;
        jumpPath.WorldMove(GameSystem.CharacterNode.transform, GameSystem.Speed, ref remaining);
    }

    protected override void OnStartAct()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == GameSystem.CharacterNode.gameObject)
        {
            isUpMove = new List<bool>();

            List<Engel> obstacles = new List<Engel>(transform.parent.GetComponentInChildren<EngelMultiple>().GetComponentsInChildren<Engel>());
            // Sorted by Z so waypoints follow the obstacles in order; isTrueInput is indexed in
            // this same order and needs at least one entry per obstacle.
            obstacles.ZOrderSort();

            GraphNode currentNode = FindCurrentNode();

            if (currentNode != null)
            {
                Vector3[] jumpRoutesPoints = new Vector3[obstacles.Count + 1];

                List<bool> isTrueInput = jumpGUIController.isTrueInput;

                for (int i = 0; i < obstacles.Count; i++)
                {
                    // High point when the input equals IsAlt, low otherwise: input true with IsAlt
                    // false gives y -0.4 and a down move.
                    if (isTrueInput[i] == true)
                    {
                        if (obstacles[i].IsAlt == true)
                        {
                            isUpMove.Add(true);
                            jumpRoutesPoints[i] = obstacles[i].transform.position.WithY(0f);
                        }
                        else
                        {
                            isUpMove.Add(false);
                            jumpRoutesPoints[i] = obstacles[i].transform.position.WithY(-0.4f);
                        }
                    }
                    else
                    {
                        if (obstacles[i].IsAlt == false)
                        {
                            isUpMove.Add(true);
                            jumpRoutesPoints[i] = obstacles[i].transform.position.WithY(0f);
                        }
                        else
                        {
                            isUpMove.Add(false);
                            jumpRoutesPoints[i] = obstacles[i].transform.position.WithY(-0.4f);
                        }
                    }
                }
                Vector3 direction = (obstacles[jumpRoutesPoints.Length - 2].transform.position - GameSystem.CharacterNode.transform.position).normalized;
                // The final waypoint lies 3 units past the last obstacle, continuing the line from
                // the character to it, at the low height.
                jumpRoutesPoints[jumpRoutesPoints.Length - 1] = obstacles[obstacles.Count - 1].transform.position + direction * 3f;
                jumpRoutesPoints[jumpRoutesPoints.Length - 1] = jumpRoutesPoints[jumpRoutesPoints.Length - 1].WithY(-0.4f);

                // Repeats the last direction for the final waypoint so isUpMove matches the
                // waypoint count; IsAlt {true,false} with input {true,true} gives
                // {true,false,false}.
                isUpMove.Add(isUpMove[isUpMove.Count - 1]);

                if (isUpMove[0] == true)
                {
                    characterAnimation.CrossFade("MoveUp");
                }

                jumpPath.Build(jumpRoutesPoints);
            }

            jumpPath.Reset(null);
        }
    }
}
