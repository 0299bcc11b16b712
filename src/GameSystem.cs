/*
 * Holds the game's global static state and tuning values, and its static constructor builds the
 * lane and decor tables that placement code reads through GetLaneById and GetDecorById. The
 * constructor works in a fixed order: lanes, then decors, then constraints on decors 1 to 13, then
 * the name spaces with Canyon active, then the line material. Reading any static member first
 * triggers all of it. Speed, the diamond counter and the active name space with its life count are
 * shared state, changed by IncreaseSpeed, the diamond methods and TryChangeActiveSpace.
 * CharacterNode and PlayerPref are created on first access and then reused.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// The class that contains required information for the game such as speed.
/// </summary>
public class GameSystem
{
    public enum LanguageKey
    {
        TR = 1,
        ENG = 2
    }

    /// <summary>
    /// A const, so its value is compiled into every reader and cannot be assigned at run time.
    /// </summary>
    public const LanguageKey Language = LanguageKey.ENG;

    private static PlayerPrefWrapper playerPref = null;
    /// <summary>
    /// Creates the wrapper on first access and returns that same instance afterwards.
    /// </summary>
    public static PlayerPrefWrapper PlayerPref
    {
        get
        {
            if (playerPref == null)
            {
                playerPref = new PlayerPrefWrapper();
            }

            return playerPref;
        }
    }

    public static float DistanceMultiplier = 2f;

    public static bool AllowDecoration = true;
    public static bool AllowDecorationForce = true;
    public static bool AutoTurn = false;
    public static bool GodMod = false;
    public static bool KeepDistanceToPathDuringTurn = false;

    /// <summary>
    /// Cache for the CharacterNode property; stays null until the first lookup.
    /// </summary>
    private static WeakReferenceComponent<CharacterNode> characterNode = null;

    public static float DefaultSpeed = 5.0f;
    /// <summary>
    /// Static initializers run in text order, so this starts at DefaultSpeed's 5; IncreaseSpeed
    /// raises it during play.
    /// </summary>
    public static float Speed = DefaultSpeed;

    public static float KeyboardDivergeSpeed = 0.04f;
    public static float TouchDivergeSpeed = 2.5f;

    public static int ExtentionMax = 3;

    public static GraphNameSpace ActiveSpace = null;
    public static int ActiveSpaceLife = 10;
    public static List<GraphNameSpace> GraphNameSpaces = null;

    public static float startTime;
    public static float decorDistance = .1f;
    public static float diamondDistance = .3f;
    /// <summary>
    /// Running diamond total, changed only through the three modifying methods below.
    /// </summary>
    private static int diamondCount = 0;

    public static float DivergeDistance = .95f;

    /// <summary>
    /// Adds ten at once, against one for IncreaseDiamondCount.
    /// </summary>
    public static void IncreaseBonusDiamond()
    {
        diamondCount += 10;
    }

    public static void IncreaseDiamondCount()
    {
        diamondCount += 1;
    }

    public static void ResetDiamondCount()
    {
        diamondCount = 0;
    }

    public static int GetDiamondCount()
    {
        return diamondCount;
    }

    /// <summary>
    /// Switches only when the given name is the active space's name; any other name is ignored. It
    /// takes the first space in list order that is not the active one, so with the Canyon and
    /// Tunnel pair built at startup it toggles between them. ActiveSpace must already be set, which
    /// the static constructor does.
    /// </summary>
    public static void TryChangeActiveSpace(string spaceName)
    {
        if (spaceName == ActiveSpace.Name)
        {
            GraphNameSpace answer = null;

            for (int i = 0; i < GraphNameSpaces.Count; ++i)
            {
                if (GraphNameSpaces[i] != ActiveSpace)
                {
                    answer = GraphNameSpaces[i];
                    break;
                }
            }

            // With only one space in the list no other is found and nothing changes.
            if (answer != null)
            {
                // Random.Range with ints excludes the upper bound, hence the +1: with MinLifeTime
                // 7 and MaxLifeTime 11 the life is a whole number from 7 to 11.
                ActiveSpaceLife = UnityEngine.Random.Range(answer.MinLifeTime, answer.MaxLifeTime + 1);
                ActiveSpace = answer;
            }
        }
    }

    /// <summary>
    /// The limit is checked before adding, so speed can end above 11.5: from 11.4 with counter 0 it
    /// becomes 13.7. Each step is 2.3 less 0.3 per counter, so counter 0 adds 2.3 and counter 3
    /// adds 1.4. From counter 8 on the step is negative and speed drops.
    /// </summary>
    public static void IncreaseSpeed(int counter)
    {
        if (Speed < 11.5f)
        {
            Speed += 2.3f - 0.3f * counter;
        }
    }

    /// <summary>
    /// Searches the scene on first use and again whenever the cached target has become null, so a
    /// replaced character is picked up; returns null when none exists. The pause checks in
    /// PausableMB read IsDead through this property every frame.
    /// </summary>
    public static CharacterNode CharacterNode
    {
        get
        {
            if (characterNode == null)
            {
                characterNode = new WeakReferenceComponent<CharacterNode>(GameObject.FindObjectOfType(typeof(CharacterNode)) as CharacterNode);
            }
            else if (characterNode.Target == null)
            {
                characterNode.Target = GameObject.FindObjectOfType(typeof(CharacterNode)) as CharacterNode;
            }

            return characterNode.Target;
        }
    }

    /// <summary>
    /// Plays the title music.
    /// </summary>
    public static void PlayMusic()
    {
        // Looks the object up by name on each call; when no such object exists nothing plays.
        GameObject soundObj = GameObject.Find("Music");
        if (soundObj != null)
        {
            soundObj.audio.Play();
        }
    }

    /// <summary>
    /// Filled once by the static constructor; readonly fixes the list reference, not its contents.
    /// </summary>
    public static readonly List<Lane> Lanes = new List<Lane>();

    public static readonly List<Decor> Decors = new List<Decor>();

    static GameSystem()
    {
        // Four lanes with ids 117, 118, 101 and 100; decors refer to these ids in their lane
        // arrays, and GetLaneById resolves them.
        Lanes.Add(new Lane(117, 0.1125f));
        Lanes.Add(new Lane(118, 0.1125f));
        Lanes.Add(new Lane(101, 0.0075f));
        Lanes.Add(new Lane(100, 0f));

        // Id 0, as its index, so that GetDecorById finds "ot" by its 16.
        Decors.Add(new Decor(0, "EngelPrefab", 0f, 0.002f, 0.3f, 1000f, new int[] { 101 }, 100f, -100f, -100f, true, new string[] { "Tunnel" }));
        // Decor 0 gets one constraint covering all lanes and all decors with distance 1000.
        Decors[0].SuccessConstraints = MakeNoDecorAfterDistance(1000f);

        // Decors 1 to 7 sit in lane 117, 8 to 13 in lane 100 and 14 to 20 in lane 118; only decor
        // 0 uses lane 101 and the "Tunnel" tag.
        Decors.Add(new Decor(1, "CanyonBlockLeftPass", -0.1125f, -0.05f, 0.3f, 2.5f, new int[] { 117 }, 40f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(2, "CanyonBlockRightPass", -0.1125f, -0.05f, 0.3f, 2.5f, new int[] { 117 }, 40f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(3, "CanyonBlockLeftSide", -0.0925f, -0.04f, 0.3f, 2.5f, new int[] { 117 }, 40f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(4, "CanyonBlockRightSide", -0.1325f, -0.04f, 0.3f, 2.5f, new int[] { 117 }, 40f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(5, "CanyonBlockMiddle", -0.1125f, -0.07f, 0.3f, 2.5f, new int[] { 117 }, 55f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(6, "ZBDLeftPrefab", 0f, -0.04f, 0.3f, 2.5f, new int[] { 117 }, 80f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(7, "ZBDRightPrefab", -0.21f, -0.04f, 0.3f, 2.5f, new int[] { 117 }, 80f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(8, "DiamondGroupIPrefab", 0f, -0.04f, 0.3f, 2.5f, new int[] { 100 }, 40f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(9, "DiamondGroupIIPrefab", 0f, -0.04f, 0.3f, 2.5f, new int[] { 100 }, 40f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(10, "DiamondGroupVPrefab", 0f, -0.04f, 0.3f, 2.5f, new int[] { 100 }, 50f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(11, "DiamondGroupItalicIPrefab", 0f, -0.04f, 0.3f, 2.5f, new int[] { 100 }, 60f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(12, "DiamondGroupReverseItalicIPrefab", 0f, -0.04f, 0.3f, 2.5f, new int[] { 100 }, 60f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(13, "BigDiamond", 0f, -0.04f, 0.3f, 2.5f, new int[] { 100 }, 20f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(14, "kaktus", -0.27f, -0.06f, 0.3f, 2.5f, new int[] { 118 }, 20f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(15, "kaktus", 0.04f, -0.06f, 0.3f, 2.5f, new int[] { 118 }, 20f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(16, "ot", -0.1125f, -0.055f, 0.3f, 2.5f, new int[] { 118 }, 60f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(17, "Sign", -0.27f, -0.06f, 0.3f, 2.5f, new int[] { 118 }, 5f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(18, "Bridge", -0.1125f, 0f, 0.3f, 2.5f, new int[] { 118 }, 15f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(19, "LittleRocks", -0.1125f, -0.05954212f, 0.3f, 2.5f, new int[] { 118 }, 60f, -30f, 5f, true, new string[] { "Canyon" }));
        Decors.Add(new Decor(20, "LittleRocksWithGrass", -0.1125f, -0.07796747f, 0.3f, 2.5f, new int[] { 118 }, 60f, -30f, 5f, true, new string[] { "Canyon" }));

        // blocks keep the diamond lane free, diamonds keep the block lane free
        for (int i = 1; i <= 13; ++i)
        {
            // Ids 1 to 7 are in lane 117, so their other lane is 100; ids 8 to 13 are in lane 100,
            // so it is 117. Indexing by i works only because each decor's id equals its list
            // position.
            int otherLane = i <= 7 ? 100 : 117;

            // Assigning replaces the decor's list and the next two calls append to it. For decor 5
            // this gives: same lane within 0.3, lane 100 within diamondDistance (0.3), and lane
            // 118 within 0.05.
            Decors[i].SuccessConstraints = MakeNoDecorAfterDistanceInLane(0.3f);
            Decors[i].SuccessConstraints.AddRange(MakeNoDecorAfterDistanceAtLane(diamondDistance, otherLane));
            Decors[i].SuccessConstraints.AddRange(MakeNoDecorAfterDistanceAtLane(0.05f, 118));
        }

        // Runs last among the tables so that ActiveSpace and ActiveSpaceLife are ready when the
        // constructor returns.
        InitilizeNameSpaces();

        // The as cast leaves this null if the resource is missing or is not a Material.
        LineMaterialGL = Resources.Load("LineMaterialGL") as Material;
    }

    /// <summary>
    /// Gets the lane by id.
    /// </summary>
    /// <returns>The lane by id.</returns>
    /// <param name="laneId">Lane identifier.</param>
    public static Lane GetLaneById(int laneId)
    {
        Lane result = null;
        // Linear scan that returns the first lane with a matching id, or null when none matches;
        // InternalDecorationTemplate.AddToSystem skips placement on null.
        foreach (var lane in Lanes)
        {
            if (lane.LaneId == laneId)
            {
                result = lane;
                break;
            }
        }

        return result;
    }

    public static Decor GetDecorById(int decorId)
    {
        Decor result = null;
        // Same first-match scan as GetLaneById, matched by id rather than by list index.
        foreach (var decor in Decors)
        {
            if (decor.DecorId == decorId)
            {
                result = decor;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Then line material GL static property is used to get a reference to the line drawing material.
    /// </summary>
    /// <value>The line material GL.</value>
    public static Material LineMaterialGL
    {
        get;
        private set;
    }

    private static void InitilizeNameSpaces()
    {
        // Canyon is first and becomes active; this order also decides which space
        // TryChangeActiveSpace picks next.
        GraphNameSpaces = new List<GraphNameSpace>() { new GraphNameSpaceCanyon(7, 11), 
            new GraphNameSpaceTunnel(0, 0 ) 
        };
        ActiveSpace = GraphNameSpaces[0];

        NormalInitilizeNameSpaces();
    }

    private static void NormalInitilizeNameSpaces()
    {
        // Uses the same inclusive range as TryChangeActiveSpace.
        ActiveSpaceLife = UnityEngine.Random.Range(ActiveSpace.MinLifeTime, ActiveSpace.MaxLifeTime + 1);
    }

    /// <summary>
    /// Fixes the life at 6 instead of a random draw, overwriting the value set at startup.
    /// </summary>
    public static void TutorialInitilizeNameSpaces()
    {
        ActiveSpaceLife = 6;
    }

    /// <summary>
    /// Builds one same-lane, same-decor constraint with distance 0.5.
    /// </summary>
    private static List<SuccessLaneConstraint> UstEngelSuccessConstraints()
    {
        List<SuccessLaneConstraint> constraints = new List<SuccessLaneConstraint>();
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_SAME, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_SAME, 0.0f, .5f));
        return constraints;
    }

    /// <summary>
    /// Each helper returns a new list on every call, and every constraint built here passes 0 as
    /// the third argument.
    /// </summary>
    private static List<SuccessLaneConstraint> MakeNoDecorAfterDistance(float distance)
    {
        List<SuccessLaneConstraint> constraints = new List<SuccessLaneConstraint>();
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_ALL, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_ALL, 0.0f, distance));
        return constraints;
    }
    
    private static List<SuccessLaneConstraint> MakeNoDecorAfterDistanceInLane(float distance)
    {
        List<SuccessLaneConstraint> constraints = new List<SuccessLaneConstraint>();
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_SAME, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_ALL, 0.0f, distance));
        return constraints;
    }
    
    /// <summary>
    /// Like the in-lane version, but restricts the given lane id instead of the decor's own lane.
    /// </summary>
    private static List<SuccessLaneConstraint> MakeNoDecorAfterDistanceAtLane(float distance, int lane)
    {
        List<SuccessLaneConstraint> constraints = new List<SuccessLaneConstraint>();
        constraints.Add(new SuccessLaneConstraint(lane, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_ALL, 0.0f, distance));
        return constraints;
    }

    /// <summary>
    /// Three constraints: same lane and decor within 0.5, decor restriction 2 in all lanes within
    /// 0.3, and any decor in all lanes within 0.2.
    /// </summary>
    private static List<SuccessLaneConstraint> ZBDLeftPrefabSuccessConstraints()
    {
        List<SuccessLaneConstraint> constraints = new List<SuccessLaneConstraint>();
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_SAME, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_SAME, 0.0f, .5f));
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_ALL, 2, 0.0f, 0.3f));        
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_ALL, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_ALL, 0.0f, .2f));
        return constraints;
    }

    private static List<SuccessLaneConstraint> ZBDRightPrefabSuccessConstraints()
    {
        List<SuccessLaneConstraint> constraints = new List<SuccessLaneConstraint>();
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_SAME, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_SAME, 0.0f, .5f));
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_ALL, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_ALL, 0.0f, .2f));
        return constraints;
    }

    /// <summary>
    /// Builds the same two constraints as ZBDRightPrefabSuccessConstraints.
    /// </summary>
    private static List<SuccessLaneConstraint> PumpTrolleyPrefabSuccessConstraints()
    {
        List<SuccessLaneConstraint> constraints = new List<SuccessLaneConstraint>();
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_SAME, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_SAME, 0.0f, .5f));
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_ALL, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_ALL, 0.0f, .2f));
        return constraints;
    }

    private static List<SuccessLaneConstraint> WoodPostInteractiveSuccesConstraints()
    {
        List<SuccessLaneConstraint> constraints = new List<SuccessLaneConstraint>();
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_SAME, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_ALL, 0.0f, .1f));
        return constraints;
    }

    /// <summary>
    /// Identical to WoodPostInteractiveSuccesConstraints.
    /// </summary>
    private static List<SuccessLaneConstraint> DiamondSuccesConstraints()
    {
        List<SuccessLaneConstraint> constraints = new List<SuccessLaneConstraint>();
        constraints.Add(new SuccessLaneConstraint(SuccessLaneConstraint.LANE_RESTRICTION_FOR_SAME, SuccessLaneConstraint.DECOR_RESTRICTION_FOR_ALL, 0.0f, .1f));
        return constraints;
    }
}
