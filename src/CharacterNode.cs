/*
 * Hosts the flying character and sends each frame to whichever Controller is ActiveController.
 * Start adds touch input, builds the controllers and makes SubTransformController active. The
 * crash and jump controllers later swap themselves in and out. Paused-aware update hooks pass the
 * frame time to the active controller, and steering from input reaches it through DivergeDelta
 * only when CanCallUpdates allows. Entering a graph node starts the decorations on that node and
 * on the nodes linked through its contacted exit points, then raises EnterToNode.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterNode : PausableUpdateLateUpdateMB
{
    protected CrashController Crasher;
    protected InputController Inputer;
    private bool isDead = false;
    protected JumpController JumpController;
    public AnimationCurve moveAnimation;
    public bool IsDead
    {
        get { return isDead; }
    }

    /// <summary>
    /// The flag is set before GameOver.Run, so IsDead already reads true for anything that game
    /// over triggers.
    /// </summary>
    public void Die()
    {
        isDead = true;
        GameOver.Run();
    }

    public CrashController CrashController { get; protected set; }
    public TurnController TurnController { get; protected set; }
    public SubTransformController SubTransformController { get; protected set; }
    public InputController InputController { get; protected set; }
    public Controller ActiveController { get; set; }


    public void Crashed(CrashType crashType, bool restrictToVertical, CrashMaterialType type)
    {
        Crasher.Crashed(crashType, restrictToVertical,type);
    }


    // Use this for initialization
    private void Start()
    {

        // This must come before the JumpController constructor, which subscribes to
        // InputController.JumpRequest.
        InputController = gameObject.AddComponent<TouchInputController>();

        GameObject charJet = GameObject.Find("RocketEffect");

        if (charJet != null)
        {
        }

        Crasher = new CrashController(this);
        JumpController = new JumpController(this);
        TurnController = new TurnController(this);
        SubTransformController = new SubTransformController(this);
        CrashController = new CrashController(this);
        ActiveController = SubTransformController;
    }

    protected override void OnUpdate(float deltaTime)
    {
        ActiveController.Update(deltaTime);
    }

    protected override void OnLateUpdate(float deltaTime)
    {
        ActiveController.LateUpdate(deltaTime);
    }

    public PathAdapter PathAdapter { get; protected set; }

    protected override void OnAwake()
    {
        // PathAdapter is added in OnAwake so that Controller.DivergeDelta can project onto the
        // path through it.
        PathAdapter = gameObject.AddComponent<PathAdapter>();
    }

    public void DivergeDelta(float divergeDelta)
    {
        if (CanCallUpdates())
            ActiveController.DivergeDelta(divergeDelta);
    }

    public event EnterToNodeEventHandler EnterToNode;

    public void OnEnterToNode(GraphNode node)
    {
        // Nodes reached through the contacted exit points start their decorations too, so the
        // pieces just ahead are already active.
        node.BeginActDecors();

        List<GraphExitPoint> contactedExitPoints = node.GetContactedExitPoints();
        foreach (GraphExitPoint exitPoint in contactedExitPoints)
        {
            exitPoint.ContactedEnterPoint.Node.BeginActDecors();
        }

        if (EnterToNode != null)
            EnterToNode(this, node);
    }
    protected override void OnPause()
    {
        var flyModel = transform.FindChild("RotationController").FindChild("supercan_fly");
        // A speed of 0.0001 rather than 0 holds the flight animation almost still; OnResume sets
        // it back to 1.
        flyModel.animation["SuperCanSafeFlight"].speed = 0.0001f;
 
    }

    protected override void OnResume()
    {
        var flyModel = transform.FindChild("RotationController").FindChild("supercan_fly");
        flyModel.animation["SuperCanSafeFlight"].speed = 1;
    }
    /// <summary>
    /// Handler type for EnterToNode, which passes the character and the node it entered.
    /// </summary>
    public delegate void EnterToNodeEventHandler(CharacterNode sender, GraphNode node);
}
