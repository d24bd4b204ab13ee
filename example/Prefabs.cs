// The prefabs that the game's scripts instantiate, built as objects outside the scene with blank art.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Holds the root of each built prefab so that BuildGameplay can hand them to the game's
    /// scripts. The initializer in BuildPrefabs fills most of the fields, and row, ship, coin and
    /// the four quest fields are set after it.
    /// </summary>
    sealed class PrefabSet
    {
        public GameObject vikingBoy, vikingGirl, hockeyPlayer, hockeyReferee, footballPlayer;
        public GameObject row, bottomWater, topWater, rink, field, ship, snow, fishA, fishB;
        public GameObject coin, coinParticles, konfeti, axe, spear, puck, football;
        public GameObject icebergA, icebergB, objectsEmpty, nullEmpty, obstaclesEmpty;
    }

    /// <summary>
    /// Creates a named object, parents it when a parent is given, and adds each listed component
    /// type in order. With no types, the object carries only its Transform.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] comps)
    {
        var go = new GameObject(name);
        // Passing false keeps the new object's identity local transform, so it lands on its
        // parent: under a parent at y 100 it sits at world y 100.
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var t in comps) go.AddComponent(t);
        return go;
    }

    static GameObject Obj(string name, Transform parent, Vector3 pos, params Type[] comps)
    {
        var go = Obj(name, parent, comps);
        go.transform.localPosition = pos;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
    {
        var b = go.AddComponent<BoxCollider>();
        // Every box made here is a trigger, and its center and size are in the object's local
        // space.
        b.isTrigger = true;
        b.center = center;
        b.size = size;
        return b;
    }

    static GameObject Tagged(GameObject go, string tag) { go.tag = tag; return go; }

    static GameObject MeshObj(string name, Transform parent, params Type[] more)
    {
        var go = Obj(name, parent, typeof(MeshFilter), typeof(MeshRenderer));
        // Each mesh object gets its own new, empty Mesh, and any extra component types follow the
        // filter and renderer.
        go.GetComponent<MeshFilter>().mesh = new Mesh();
        foreach (var t in more) go.AddComponent(t);
        return go;
    }

    static GameObject Prefab(string name, params Type[] comps)
    {
        var go = Host.Prefab(name);
        foreach (var t in comps) go.AddComponent(t);
        return go;
    }

    static GameObject Character(string name)
    {
        // The root carries the Animator and the "Player" tag. The box is centred at y 1 with
        // height 2, so it spans y 0 to 2 and stands on the root's origin.
        var c = Tagged(Prefab(name, typeof(Animator)), "Player");
        Box(c, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        MeshObj("Body", c.transform);
        return c;
    }

    static GameObject Particles(string name, params Type[] comps)
    {
        var p = Prefab(name, comps);
        // The ParticleSystem sits on a child named "Particles", while extra types, such as
        // DestroyByTime for the coin burst, go on the root.
        Obj("Particles", p.transform, typeof(ParticleSystem));
        return p;
    }

    static GameObject Repeated(string name)
    {
        var p = Prefab(name, typeof(Mover), typeof(ObjectsRepeat));
        MeshObj("Mesh", p.transform);
        return p;
    }

    static GameObject Platform(Transform row, string tag, float x)
    {
        // The platform is a child of the row, named and tagged alike, at x -2 or 2. With width 2
        // the left one spans x -3 to -1 and the right one 1 to 3, which leaves a gap between them.
        var p = Tagged(Obj(tag, row, new Vector3(x, 0, 0)), tag);
        Box(p, Vector3.zero, new Vector3(2, 1, 2));
        // The ResponsePlatform child carries its own Animator and an identical 2 by 1 by 2
        // trigger.
        var response = Tagged(Obj("ResponsePlatform", p.transform, typeof(Animator)), "ResponsePlatform");
        Box(response, Vector3.zero, new Vector3(2, 1, 2));
        MeshObj("Mesh", p.transform, typeof(PlatfromCubesRandomTransform));
        return p;
    }

    static GameObject Empty(string name, string tag, params Type[] comps)
    {
        var e = Tagged(Prefab(name, comps), tag);
        Box(e, Vector3.zero, Vector3.one);
        return e;
    }

    static Transform Part(GameObject quest, string name, bool withChild)
    {
        var t = Obj(name, quest.transform).transform;
        if (withChild) MeshObj(name + "Mesh", t);
        return t;
    }

    static T Quest<T>(string name, out GameObject root) where T : Component
    {
        // The root is tagged "ChallengeObject", the tag that Scenes.Spot and IsCoinOrQuest look
        // for, and its trigger spans y 0 to 2. The root goes back through out so the caller can
        // store it straight into a PrefabSet field. The added script is returned so its Transform
        // fields can be filled.
        root = Tagged(Prefab(name), "ChallengeObject");
        Box(root, new Vector3(0, 1, 0), new Vector3(2, 2, 2));
        return root.AddComponent<T>();
    }

    static GameObject Iceberg(string name)
    {
        // The cracked variant is a separate prefab, made first so that the intact iceberg's script
        // can list it. It is reached only through that array, not through PrefabSet.
        var cracked = Prefab(name + "Cracked", typeof(ObstacleDestroyedAnimationScript));
        MeshObj("Mesh", cracked.transform);
        var ice = Tagged(Prefab(name), "ObstacleIceberg");
        Box(ice, Vector3.zero, new Vector3(2, 2, 2));
        var script = ice.AddComponent<ObstacleDestroyScript>();
        script.obstacleHideNode = MeshObj("obstacleHideNode", ice.transform);
        script.obstacleCrackedShowNode = Obj("obstacleCrackedShowNode", ice.transform);
        script.obstaclesCrackedPrefabs = new[] { cracked };
        return ice;
    }

    static GameObject Fish(string name)
    {
        // Mover goes on the root, but the Animator sits on the Body child rather than the root.
        var f = Tagged(Prefab(name, typeof(Mover)), "OtherIceFish");
        Box(f, Vector3.zero, Vector3.one);
        MeshObj("Body", f.transform, typeof(Animator));
        return f;
    }

    static PrefabSet BuildPrefabs()
    {
        var p = new PrefabSet
        {
            vikingBoy = Character("VikingBoy"),
            vikingGirl = Character("VikingGirl"),
            hockeyPlayer = Character("HockeyPlayer"),
            hockeyReferee = Character("HockeyReferee"),
            footballPlayer = Character("AmericanFootballPlayer"),
            bottomWater = Repeated("_bottomWater"),
            rink = Repeated("_iceHockeyRink"),
            field = Repeated("_americanFootballField"),
            topWater = Prefab("_topWater"),
            snow = Particles("Snow"),
            konfeti = Particles("Konfeti"),
            coinParticles = Particles("CoinParticles", typeof(DestroyByTime)),
            fishA = Fish("FishA"),
            fishB = Fish("FishB"),
            icebergA = Iceberg("IcebergA"),
            icebergB = Iceberg("IcebergB"),
            objectsEmpty = Empty("_OBJECTS_EMPTY", "CoinEmpty", typeof(SpawnObjects)),
            nullEmpty = Empty("_null", "Delete"),
            obstaclesEmpty = Empty("_OBSTACLES_EMPTY", "ObstacleEmpty", typeof(SpawnObstacles)),
        };
        // The top water is built with plain Prefab, so unlike the Repeated prefabs it gets no
        // Mover or ObjectsRepeat, only this mesh child.
        MeshObj("Mesh", p.topWater.transform);

        // The row has the same root components as Repeated but no mesh child of its own; its look
        // comes from its two platforms.
        p.row = Prefab("_platform", typeof(Mover), typeof(ObjectsRepeat));
        var ps = p.row.AddComponent<PlatformScript>();
        ps.platformLeft = Platform(p.row.transform, "LeftPlatform", -2);
        ps.platformRight = Platform(p.row.transform, "RightPlatform", 2);
        ps.platform_Icebergs = new[] { new Mesh(), new Mesh() };
        Box(Tagged(Obj("Container", p.row.transform), "Container"), Vector3.zero, Vector3.one);

        p.ship = Prefab("Ship", typeof(ShipMoveDestroy));
        // Centre (0, 2, -2.5) and size (2, 1, 3) make the ship's trigger span z -4 to -1 and y 1.5
        // to 2.5, which is behind and above its origin.
        Box(p.ship, new Vector3(0, 2, -2.5f), new Vector3(2, 1, 3));
        MeshObj("ShipBody", p.ship.transform, typeof(ShipAnimation));

        p.coin = Prefab("Coin");
        Box(p.coin, Vector3.zero, Vector3.one);
        MeshObj("CoinMesh", p.coin.transform);

        // Each quest part is a direct child of the quest root and is assigned to its script's
        // field. Only the targets and the ball get a mesh child, and the "marker" child is the one
        // Program.Marker reads.
        var axe = Quest<AxeToTarget>("AxeToTarget", out p.axe);
        axe.axe = Part(p.axe, "axe", false);
        axe.target = Part(p.axe, "target", true);
        axe.cone = Part(p.axe, "cone", false);
        axe.marker = Part(p.axe, "marker", false);
        var spear = Quest<SpearToTarget>("SpearToTarget", out p.spear);
        spear.spear = Part(p.spear, "spear", false);
        spear.target = Part(p.spear, "target", true);
        spear.marker = Part(p.spear, "marker", false);
        var puck = Quest<PuckToNet>("PuckToNet", out p.puck);
        puck.puck = Part(p.puck, "puck", false);
        puck.net = Part(p.puck, "net", false);
        puck.marker = Part(p.puck, "marker", false);
        var ball = Quest<AmerFootballBallToNet>("AmerFootballBallToNet", out p.football);
        ball.ball = Part(p.football, "ball", true);
        ball.net = Part(p.football, "net", false);
        ball.cone = Part(p.football, "cone", false);
        ball.marker = Part(p.football, "marker", false);
        return p;
    }
}
