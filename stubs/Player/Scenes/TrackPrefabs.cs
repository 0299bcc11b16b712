// The prefabs the game scene loads by name through Resources: the track pieces, the gates and the
// decors GameSystem.Decors names. No art: each is the objects and components the code looks up,
// with the values an inspector would have set. A piece runs 30 units along its +z; its decor root
// is scaled 10 and turned round, so the decors' lane offsets and negated distances fall on the piece.
using System.Reflection;
using UnityEngine;

static class TrackPrefabs
{
    const float Length = 30f;

    public static void Register()
    {
        foreach (string space in new[] { "Canyon", "Tunnel" })
        {
            foreach (string l in new[] { "L", "N" })
                foreach (string f in new[] { "F", "N" })
                    foreach (string r in new[] { "R", "N" })
                    {
                        string name = "GraphNodePrefab" + l + f + r + space;
                        if (l + f + r == "NFN") Resources.Register(name, () => MainNode(name));
                        else if (l + f + r != "NNN") Resources.Register(name, () => TurningNode(name, l == "L", f == "F", r == "R"));
                    }
            string gate = "GraphNodePrefabNFN" + space + "Gate";
            Resources.Register(gate, () => Node<GraphGateNode>(gate, false, true, false));
        }

        Resources.Register("EngelPrefab", JumpGroup);
        Resources.Register("EngelAlt", () => JumpObstacle("EngelAlt", -0.95f));
        Resources.Register("EngelUst", () => JumpObstacle("EngelUst", 0.55f));
        Resources.Register("CanyonBlockLeftPass", () => Engel("CanyonBlockLeftPass", -0.6f, 1.2f));
        Resources.Register("CanyonBlockRightPass", () => Engel("CanyonBlockRightPass", 0.6f, 1.2f));
        Resources.Register("CanyonBlockLeftSide", () => Engel("CanyonBlockLeftSide", 0.7f, 1f));
        Resources.Register("CanyonBlockRightSide", () => Engel("CanyonBlockRightSide", -0.7f, 1f));
        Resources.Register("CanyonBlockMiddle", () => Engel("CanyonBlockMiddle", 0f, 1f));
        Resources.Register("ZBDLeftPrefab", () => Zombie<ZBDLeftAttack>("ZBDLeftPrefab", -0.5f));
        Resources.Register("ZBDRightPrefab", () => Zombie<ZBDRightAttack>("ZBDRightPrefab", 0.5f));
        Resources.Register("DiamondGroupIPrefab", () => Diamonds("DiamondGroupIPrefab", 0f, 0f, false));
        Resources.Register("DiamondGroupIIPrefab", () => Diamonds("DiamondGroupIIPrefab", 0.3f, 0f, true));
        Resources.Register("DiamondGroupVPrefab", () => Diamonds("DiamondGroupVPrefab", 0.6f, -0.15f, true));
        Resources.Register("DiamondGroupItalicIPrefab", () => Diamonds("DiamondGroupItalicIPrefab", -0.3f, 0.15f, false));
        Resources.Register("DiamondGroupReverseItalicIPrefab", () => Diamonds("DiamondGroupReverseItalicIPrefab", 0.3f, -0.15f, false));
        Resources.Register("BigDiamond", BigDiamond);
        Resources.Register("kaktus", () => Decor("kaktus").AddComponent<kaktus>().gameObject);
        Resources.Register("ot", Grass);
        foreach (string name in new[] { "Sign", "Bridge", "LittleRocks", "LittleRocksWithGrass" })
            Resources.Register(name, () => Decor(name));
    }

    /// <summary>Sets a field as the inspector does, private [SerializeField] ones too.</summary>
    static void Set(object target, string field, object value)
    {
        var type = target.GetType();
        while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic) == null) type = type.BaseType;
        type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    static BoxCollider Trigger(GameObject go, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return box;
    }

    /// <summary>
    /// A piece: its points two levels down (enter, middle, exits named by direction, with the
    /// names of the points that follow them), the middle of a turning piece a choice object.
    /// </summary>
    static GameObject Node<T>(string name, bool left, bool forward, bool right) where T : GraphNode
    {
        var node = new GameObject(name);
        node.AddComponent<T>();
        var points = Child(node, "Points", Vector3.zero);

        var enter = Child(points, "EnterPoint", Vector3.zero);
        Set(enter.AddComponent<GraphEnterPoint>(), "nextGraphObjectNames", new[] { "MiddlePoint" });
        Trigger(enter, new Vector3(8, 6, 0.5f));

        var exits = new System.Collections.Generic.List<string>();
        if (left) exits.Add("ExitPointL");
        if (forward) exits.Add("ExitPointF");
        if (right) exits.Add("ExitPointR");
        var middle = Child(points, "MiddlePoint", new Vector3(0, 0, Length / 2)).AddComponent<GraphMiddlePoint>();
        Set(middle, "nextGraphObjectNames", exits.ToArray());
        Set(middle, "isChoiceObject", typeof(T) == typeof(GraphTurningNode));

        if (left) Exit(points, "ExitPointL", new Vector3(-Length / 2, 0, Length / 2), -90);
        if (forward) Exit(points, "ExitPointF", new Vector3(0, 0, Length), 0);
        if (right) Exit(points, "ExitPointR", new Vector3(Length / 2, 0, Length / 2), 90);
        return node;
    }

    static void Exit(GameObject points, string name, Vector3 localPosition, float yaw)
    {
        var exit = Child(points, name, localPosition);
        exit.transform.localEulerAngles = new Vector3(0, yaw, 0);
        Set(exit.AddComponent<GraphExitPoint>(), "nextGraphObjectNames", new string[0]);
    }

    /// <summary>The straight piece: the extend trigger near its start and the decor root.</summary>
    static GameObject MainNode(string name)
    {
        var node = Node<GraphMainNode>(name, false, true, false);
        var extend = Child(node.transform.FindChild("Points").gameObject, "ExtendTrigger", new Vector3(0, 0, 2));
        extend.AddComponent<GraphExtendSystemCollider>();
        Trigger(extend, new Vector3(2, 2, 1));
        var decorRoot = Child(node, "DecorRoot", Vector3.zero);
        decorRoot.transform.localEulerAngles = new Vector3(0, 180, 0);
        decorRoot.transform.localScale = new Vector3(10, 10, 10);
        decorRoot.AddComponent<GraphDecorRoot>();
        if (name.EndsWith("Tunnel")) node.AddComponent<TunnelLenghtCalculator>();
        return node;
    }

    /// <summary>A piece with side exits; without a forward exit a wall past the middle ends the missed turn.</summary>
    static GameObject TurningNode(string name, bool left, bool forward, bool right)
    {
        var node = Node<GraphTurningNode>(name, left, forward, right);
        if (!forward)
        {
            var end = Child(node.transform.FindChild("Points").gameObject, "TurnEndPoint", new Vector3(0, 0, Length / 2 + 3));
            end.AddComponent<GraphTurnEndPoint>();
            var wall = Child(end, "Collider", Vector3.zero);
            wall.AddComponent<GraphTurnEndPointCollider>();
            Trigger(wall, new Vector3(6, 6, 0.5f));
        }
        return node;
    }

    /// <summary>
    /// A decor's root: pooled with its piece (DecorSignal), scaled back to world size under the
    /// piece's decor root.
    /// </summary>
    static GameObject Decor(string name)
    {
        var decor = new GameObject(name);
        decor.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        decor.AddComponent<DecorSignal>();
        return decor;
    }

    /// <summary>A rock block across part of the lanes (x and width in world units, +x is the runner's left).</summary>
    static GameObject Engel(string name, float x, float width)
    {
        var decor = Decor(name);
        decor.AddComponent<Engel>();
        Trigger(decor, new Vector3(width, 2, 0.5f)).center = new Vector3(x, 0.5f, 0);
        return decor;
    }

    /// <summary>
    /// The tunnel's obstacle row (EngelMultiple): passing InputStart shows an up or down arrow per
    /// obstacle, InputEnd closes the answers, JumpStart lays the runner's heights over the row.
    /// Each part's z is negated, as the decor is turned round; EngelMultiple adds the obstacles
    /// 4 units apart past InputEnd.
    /// </summary>
    static GameObject JumpGroup()
    {
        var group = new GameObject("EngelPrefab");
        group.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        group.AddComponent<EngelMultiple>();
        Trigger(Child(group, "InputStart", Vector3.zero), new Vector3(6, 6, 0.5f)).gameObject.AddComponent<InputStart>();
        Trigger(Child(group, "InputEnd", new Vector3(0, 0, -10)), new Vector3(6, 6, 0.5f)).gameObject.AddComponent<InputEnd>();
        Trigger(Child(group, "JumpStart", new Vector3(0, 0, -11)), new Vector3(6, 6, 0.5f)).gameObject.AddComponent<JumpStart>();
        return group;
    }

    /// <summary>
    /// A wooden bar across the tunnel 1 unit high at height y: the low one (EngelAlt) is passed
    /// above at 0, the high one (EngelUst) below at the runner's -0.4.
    /// </summary>
    static GameObject JumpObstacle(string name, float y)
    {
        var obstacle = new GameObject(name);
        obstacle.AddComponent<DecorSignal>();
        obstacle.AddComponent<Engel>().materialType = CrashMaterialType.Wood;
        Trigger(obstacle, new Vector3(4, 1, 0.5f)).center = new Vector3(0, y, 0);
        return obstacle;
    }

    /// <summary>A zombie at the side swinging into the track when the runner comes near.</summary>
    static GameObject Zombie<T>(string name, float reach) where T : ZBDAttack
    {
        var decor = Decor(name);
        decor.AddComponent<ZBDDecor>();
        var near = Child(decor, "ColliderOptimizer", Vector3.zero);
        near.AddComponent<SphereCollider>().isTrigger = true;
        near.AddComponent<ZBDColliderOptimizer>();
        var zombie = Child(near, "Zombie", Vector3.zero);
        var animation = zombie.AddComponent<Animation>();
        animation.AddClip(new AnimationClip("resetAnim", 0.1f, false));
        animation.AddClip(new AnimationClip("baseball_swing", 0.8f, false));
        zombie.AddComponent<T>();
        Trigger(zombie, new Vector3(1, 2, 0.5f)).center = new Vector3(reach, 0.5f, 0);
        return decor;
    }

    static GameObject Gem(GameObject parent, string name, Vector3 localPosition)
    {
        var gem = Child(parent, name, localPosition);
        var physics = gem.AddComponent<GemExplosionPhysics>();
        physics.explosionEffect = new AudioClip[0];
        gem.AddComponent<Rigidbody>().isKinematic = true;
        gem.AddComponent<AudioSource>().playOnAwake = false;
        var sphere = gem.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 0.3f;
        return gem;
    }

    /// <summary>A line of three diamonds one unit apart ahead, starting at x and going dx sideways each; twin mirrors it.</summary>
    static GameObject Diamonds(string name, float x, float dx, bool twin)
    {
        var decor = Decor(name);
        decor.AddComponent<GroupDiamond>();
        decor.AddComponent<DiamondParent>();
        for (int i = 0; i < 3; i++)
        {
            Gem(decor, "Diamond", new Vector3(x + dx * i, 0, -i));
            if (twin) Gem(decor, "Diamond", new Vector3(-x - dx * i, 0, -i));
        }
        return decor;
    }

    static GameObject BigDiamond()
    {
        var decor = Decor("BigDiamond");
        Gem(decor, "BigDiamond", Vector3.zero);
        decor.AddComponent<DecorBigDiamond>();
        return decor;
    }

    static GameObject Grass()
    {
        var decor = Decor("ot");
        Child(decor, "Grass", Vector3.zero);
        decor.AddComponent<DecorOt>();
        return decor;
    }
}
