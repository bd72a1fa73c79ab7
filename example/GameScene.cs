/*
 * Builds every object of the game level in one call, which Program registers with the host under
 * Level. The host runs Build while it is loading, so AddComponent only attaches scripts and wakes
 * none of them, and every field set here is in place before any Awake runs. A root board object
 * carries the physics body and the skating scripts, with its sounds, drag handles, trigger and
 * model as children. The camera, managers, UI panels and labels, ad and menu objects, track
 * pieces, herd and prop spawners, and the objects that remove themselves follow. Make is the one
 * path for every object and places it only along z.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// What the engine does when it loads the game scene, and no more: it creates the objects that
/// the scripts find or that play needs, with their components and the public fields that the
/// scene sets.
/// </summary>
public static class GameScene
{
    public const string Level = "Game";

    /// <summary>
    /// Parents the new object, or leaves it at the root when parent is null, then sets its world
    /// position. The parent setter keeps world position, so z is a world coordinate: Nose ends at
    /// world z 0.4 because the board sits at the origin.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(0, 0, z);
        return g;
    }

    /// <summary>
    /// Each sound gets its own child object, so the board holds four AudioSources that are told
    /// apart only through SkateTest's fields.
    /// </summary>
    static AudioSource Sound(string name, GameObject board) => Make(name, board).AddComponent<AudioSource>();

    static Text Label(string name, GameObject parent = null) => Make(name, parent).AddComponent<Text>();

    public static void Build()
    {
        var board = Make("F1");
        board.AddComponent<Rigidbody>();
        board.AddComponent<VehicleParent>();
        board.AddComponent<StuntDetect>();
        var skate = board.AddComponent<SkateTest>();
        skate.skateSound = Sound("SkateSound", board);
        skate.rocks = Sound("Rocks", board);
        skate.ollieClip = Sound("Ollie", board);
        skate.crashClip = Sound("Crash", board);
        // SpawnPoint is made at the root, not under the board, so it stays at the origin while the
        // board moves.
        skate.sp = Make("SpawnPoint").transform;
        board.AddComponent<FlippedOver>();
        Make("Maf", board).AddComponent<DragMaf>();
        Make("Nose", board, 0.4f).AddComponent<DragNose>();
        Make("Tail", board, -0.4f).AddComponent<DragTail>();
        // Program's hit and rest commands look up NoseTrigger by name to get the collider they
        // pass on.
        Make("NoseTrigger", board, 0.4f).AddComponent<Collider>();
        var model = Make("Board", board);
        model.AddComponent<AnimateBoardLean>();
        model.AddComponent<ChangeSkateMats>();
        Make("Deck", model).AddComponent<Renderer>();
        foreach (var part in new[] { "Trail", "olliepos1", "olliepos2", "kickFlipLeft" }) Make(part, board);

        var cam = Make("Camera", null, -5);
        cam.AddComponent<AutoCam>();
        cam.AddComponent<CamMan>();
        var manager = Make("GameManager");
        manager.AddComponent<GameManager>();
        manager.AddComponent<EventManager>();

        var ui = Make("UI").AddComponent<UIManager>();
        ui.hud = Make("HUD", ui.gameObject);
        ui.pause = Make("Pause", ui.gameObject);
        ui.gameOver = Make("GameOver", ui.gameObject);
        ui.help = Make("Help", ui.gameObject);
        ui.info = Label("Hint", ui.hud);
        ui.score = Label("Score", ui.gameOver);
        ui.bestScore = Label("BestScore", ui.gameOver);
        // The panels start inactive, so Find cannot reach them or the labels inside them, such as
        // Hint and Score, until a panel is shown. Status reads them through UIManager's fields
        // instead.
        foreach (var panel in new[] { ui.hud, ui.pause, ui.gameOver, ui.help }) panel.SetActive(false);
        Label("Time", ui.gameObject).gameObject.AddComponent<CountDown>();
        Label("StuntMaf", ui.gameObject);
        Make("TouchArea", ui.gameObject).AddComponent<TouchStart>();
        Make("Ads").AddComponent<XPBannerAds>();
        Make("VIDS").AddComponent<AdColonyTest>();
        Make("Menu").AddComponent<LoadStoreAndMenu>();

        Make("Rock", null, 30).AddComponent<Nose>();
        Make("Rail", null, 60).AddComponent<Grind>();
        Make("Pipe", null, 90);
        // Each pad's tag is the same as its name.
        foreach (var pad in new[] { "Slider", "SpeedUp", "SpeedUp2" }) Make(pad).tag = pad;

        var herd = Make("Herd", null, -100);
        herd.tag = "Herd";
        var herds = Make("Herds").AddComponent<HerdSpawn>();
        herds.herds = new List<GameObject> { herd };
        herds.SpawnPointsReduced = new List<GameObject>();
        // Four spawn points, at z 110, 120, 130 and 140, all tagged HerdSP.
        for (int i = 1; i <= 4; i++) Make("HerdSP", null, 100 + 10 * i).tag = "HerdSP";
        var props = Make("Props").AddComponent<RandomProp>();
        props.props = new[] { Make("Prop1", props.gameObject), Make("Prop2", props.gameObject), Make("Prop3", props.gameObject) };

        Make("FreeOnly").AddComponent<RemoveIfBought>();
        // The same component as FreeOnly, with removeIfNotBought set only here.
        Make("BoughtOnly").AddComponent<RemoveIfBought>().removeIfNotBought = true;
        Make("DebugOnly").AddComponent<RemoveIfRelease>();
        Make("UnlockedOnly").AddComponent<RemoveNotUnlocked>();
    }
}
