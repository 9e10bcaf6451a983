// The host's part: the game's scenes built in code, as the Unity scenes would hold them.
// "Match Gameplay" follows the design's table; the menu holds its Share and exit button;
// "Turn_Choose", whose scripts are not in src/, loads empty.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TouchScript.Examples;
using TouchScript.Examples.Tap;
using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order is the build index: Host and Application.LoadLevel by name look names up here, so
    /// "Match Gameplay" is 2.
    /// </summary>
    public static readonly string[] Names = { "Gameplay Modes", "Turn_Choose", "Match Gameplay" };

    /// <summary>Fields that name one scene object under another name.</summary>
    private static readonly Dictionary<string, string> aliases = new Dictionary<string, string>
    {
        ["player1"] = "Striker", ["StrikerGO"] = "Striker", ["strikerGO"] = "Striker", ["strikermaterial"] = "Striker",
        ["boardmaterial"] = "Board", ["director"] = "Director", ["dummystriker"] = "Dummy striker",
        ["childStrikerGO"] = "Striker handle", ["coinCollectionGO"] = "Coin Collection", ["coinCollectionCollider"] = "Coin Collection",
        ["queenGO"] = "Queen", ["coin_drag_script"] = "Queen", ["coinGO"] = "WhiteCoin1",
        ["player1Camera"] = "Main Camera", ["firstPlayerCamera"] = "Main Camera",
        ["player2Camera"] = "Second Camera", ["secondPlayerCamera"] = "Second Camera",
        ["readyToStrikePlayer_1"] = "strikebtn1", ["readyToStrikePlayer_2"] = "strikebtn2",
        ["pb1"] = "PB1", ["pb2"] = "PB2", ["progressBarImage_player1"] = "pb1image", ["progressBarImage_player2"] = "pb2image",
        ["sliderx1"] = "sl1", ["sliderx2"] = "sl2", ["sp1parent"] = "sl1a_", ["sp2parent"] = "sl2a_",
        ["LineRenderer"] = "LR", ["doneGO"] = "doneButtonGO",
    };

    /// <summary>
    /// The objects that existed before the current Build; Named and the wiring pass skip them, so
    /// only this build's objects are found or wired.
    /// </summary>
    private static GameObject[] before;

    /// <summary>
    /// Builds the named scene, then wires every script on the objects it made; "Turn_Choose" makes
    /// nothing and so wires nothing.
    /// </summary>
    public static void Build(string name)
    {
        before = Runtime.Objects;
        if (name == "Match Gameplay") Match();
        if (name == "Gameplay Modes")
        {
            ShareButton();
            Make("Exit button", null, Vector3.zero, typeof(ButtonScript));
        }
        // ToArray takes the script list before wiring, so objects and components that Wire itself
        // makes are not wired in turn. Wire fills only null fields, so fields Match set keep their
        // values.
        foreach (var script in Runtime.Objects.Except(before).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
            Wire(script);
    }

    /// <summary>
    /// SetParent with false keeps the local values, so local is relative to the parent, or to the
    /// world when the parent is null.
    /// </summary>
    private static GameObject Make(string name, Transform parent, Vector3 local, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = local;
        return go;
    }

    private static void ShareButton()
    {
        var share = Make("Share", null, Vector3.zero, typeof(Share)).GetComponent<Share>();
        share.title = "Carrom";
        share.content = "Play a board of carrom with me";
    }

    /// <summary>
    /// Looks only among this build's objects; a name with none gets an empty root object at the
    /// origin.
    /// </summary>
    private static GameObject Named(string name) =>
        Runtime.Objects.Except(before).FirstOrDefault(o => o.name == name) ?? Make(name, null, Vector3.zero);

    /// <summary>
    /// A root trigger at a world point; the coin scripts react by tag: hole pockets a coin and
    /// boardhole frees it, as CoinScript shows.
    /// </summary>
    private static void Trigger(string name, string tag, Vector3 at, float radius)
    {
        var go = Make(name, null, at, typeof(BoxCollider));
        go.tag = tag;
        go.GetComponent<Collider>().isTrigger = true;
        go.GetComponent<Collider>().radius = radius;
    }

    private static void Match()
    {
        // Turned so that a child's local z is its height above the board.
        var board = Make("Board", null, new Vector3(0f, 0.1309f, 0f), typeof(Renderer));
        // With this turn, local (0, 0, 0.1) lies 0.1 above its parent in world y, and local (0,
        // -1, 0) one unit along world +z.
        board.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
        board.GetComponent<Renderer>().material = new Material("boardmaterial");

        var striker = Make("Striker", board.transform, Vector3.zero, typeof(Rigidbody), typeof(MeshCollider), typeof(Renderer),
            typeof(PressGesture), typeof(ReleaseGesture), typeof(TransformGesture), typeof(StandardTouchScript), typeof(raystiker));
        striker.tag = "striker";
        striker.GetComponent<Collider>().radius = 0.3f;
        striker.GetComponent<Renderer>().material = new Material("strikermaterial");
        // By the board's turn the Director sits one unit and the dummy three units along world +z
        // from the striker.
        var director = Make("Director", striker.transform, new Vector3(0f, -1f, 0f), typeof(BoxCollider));
        director.GetComponent<Collider>().radius = 0.05f;
        Make("Dummy striker", striker.transform, new Vector3(0f, -3f, 0f));
        Make("Striker handle", striker.transform, new Vector3(0f, 0f, 0.1f),
            typeof(PressGesture), typeof(ReleaseGesture), typeof(TransformGesture), typeof(DragStrikerScript));

        // A coin's local y 2.487 is the resting height 0.2 and local (0, 2.487, 0) the board centre.
        var collection = Make("Coin Collection", null, new Vector3(2.26f, 0.2f - 2.487f, 0f),
            typeof(BoxCollider), typeof(PinnedTransformGesture), typeof(PressGesture), typeof(ReleaseGesture), typeof(Kick));
        // The collection sits at (2.26, -2.287, 0), so the centre is world (2.26, 0.2, 0), the
        // same x as the borders and cameras.
        var centre = new Vector3(0f, 2.487f, 0f);
        var bodies = new List<Rigidbody>();
        var coins = new List<GameObject>();
        // Coin 0 is the queen at the centre; 1 to 6 ring it at 0.42 every 60 degrees, 7 to 18 at
        // 0.84 every 30 degrees, in the x-z plane. Odd indices are white, even ones black, and (i
        // + 1) / 2 numbers each colour 1 to 9, so i 17 is WhiteCoin9 and i 18 BlackCoin9.
        for (int i = 0; i < 19; i++)
        {
            bool queen = i == 0, white = i % 2 == 1;
            float angle = (i <= 6 ? (i - 1) * 60f : (i - 7) * 30f) * (float)Math.PI / 180f, ring = i == 0 ? 0f : i <= 6 ? 0.42f : 0.84f;
            string name = queen ? "Queen" : (white ? "WhiteCoin" : "BlackCoin") + (i + 1) / 2;
            var coin = Make(name, collection.transform, centre + new Vector3(ring * (float)Math.Cos(angle), 0f, ring * (float)Math.Sin(angle)),
                typeof(Rigidbody), typeof(MeshCollider), typeof(Renderer), typeof(TransformGesture),
                queen ? typeof(QueenCoinDragScript) : typeof(CoinDragScript), queen ? typeof(QueenCoinScript) : typeof(CoinScript));
            coin.tag = "coins";
            coin.GetComponent<Collider>().radius = 0.2f;
            // CoinScript lifts these locks over a boardhole trigger and sets them again on leaving
            // it.
            coin.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
            coin.GetComponent<Renderer>().material.color = queen ? Color.red : white ? Color.white : Color.black;
            // isWhite decides which player a pocketed coin scores for in CoinScript; the queen has
            // no CoinScript. The drag scripts start off, which also keeps CoinScript from
            // reporting overlaps.
            if (!queen) coin.GetComponent<CoinScript>().isWhite = white;
            ((Behaviour)coin.GetComponent(queen ? typeof(QueenCoinDragScript) : typeof(CoinDragScript))).enabled = false;
            // The glow and done children start hidden; the queen's done child carries no script.
            Make(name + " glow", coin.transform, Vector3.zero, typeof(SpriteRenderer)).SetActive(false);
            Make(name + " done", coin.transform, Vector3.zero, queen ? new Type[0] : new[] { typeof(CoinUIScript) }).SetActive(false);
            bodies.Add(coin.GetComponent<Rigidbody>());
            coins.Add(coin);
        }
        Make("whiteRef", collection.transform, centre + new Vector3(0f, 0f, -0.8f));
        Make("blackRef", collection.transform, centre + new Vector3(0f, 0f, 0.8f));

        // Corners: i 0 gives x -2.6, z -4.7; i 1 gives 7.1, -4.7; i 2 gives -2.6, 4.7; i 3 gives
        // 7.1, 4.7. Each hole, radius 0.3, lies inside a HoleArea of 0.5 at the same point, so a
        // coin reaches the area before the hole.
        for (int i = 0; i < 4; i++)
        {
            float x = i % 2 == 0 ? -2.6f : 7.1f, z = i < 2 ? -4.7f : 4.7f;
            Trigger("Hole" + (i + 1), "hole", new Vector3(x, 0.2f, z), 0.3f);
            Trigger("HoleArea" + (i + 1), "boardhole", new Vector3(x, 0.2f, z), 0.5f);
            Trigger("SideCircle" + (i + 1), "sidecoins", new Vector3(i % 2 == 0 ? -0.9f : 5.4f, 0.2f, i < 2 ? -4.17f : 4.08f), 0.2f);
        }
        // Borders on the four edges, at z -5.1 and 5.1 and at x -3 and 7.5; CoinScript plays its
        // border sound on the border tag.
        Trigger("Border1", "border", new Vector3(2.26f, 0.2f, -5.1f), 0.1f);
        Trigger("Border2", "border", new Vector3(2.26f, 0.2f, 5.1f), 0.1f);
        Trigger("Border3", "border", new Vector3(-3f, 0.2f, 0f), 0.1f);
        Trigger("Border4", "border", new Vector3(7.5f, 0.2f, 0f), 0.1f);

        // Both cameras start at one point above the centre; their CameraLayer masks start at -1,
        // which takes every layer.
        Make("Main Camera", null, new Vector3(2.26f, 10f, 0f), typeof(Camera), typeof(CameraLayer));
        Make("Second Camera", null, new Vector3(2.26f, 10f, 0f), typeof(Camera), typeof(CameraLayer));
        Make("Canvas", null, Vector3.zero, typeof(GameUIScript), typeof(CanvasScript), typeof(ButtonScript), typeof(dumb));
        Make("doneButtonGO", null, Vector3.zero, typeof(RectTransform));
        Make("pb1image", null, Vector3.zero, typeof(Animator));
        Make("pb2image", null, Vector3.zero, typeof(Animator));
        // Each player's slider and its pointer parent, sl1a_ holding sliderpointerx1, start
        // hidden.
        for (int p = 1; p <= 2; p++)
        {
            Make("sl" + p, null, Vector3.zero, typeof(Slider)).SetActive(false);
            var pointerParent = Make("sl" + p + "a_", null, Vector3.zero);
            Make("sliderpointerx" + p, pointerParent.transform, Vector3.zero);
            pointerParent.SetActive(false);
        }
        Make("cntrlbtn", null, Vector3.zero, typeof(Image));
        Make("winMessageLabel", Make("boardWinScreen", null, Vector3.zero).transform, Vector3.zero, typeof(Text));
        Make("confirmationScreenGO", null, Vector3.zero).SetActive(false);
        Make("Sound Manager", null, Vector3.zero, typeof(SoundManager));
        ShareButton();
        Make("Runner", null, Vector3.zero, typeof(Runner), typeof(UILayer));

        // Set before Wire runs, which leaves non-null fields alone; the striker's lists hold all
        // 19 coins in creation order, queen first.
        var touch = striker.GetComponent<StandardTouchScript>();
        touch.coinsCollection = bodies;
        touch.coinList = coins;
        var ray = striker.GetComponent<raystiker>();
        ray.cntrlbtnsprite = new[] { new Sprite("button style"), new Sprite("swipe") };
        ray.strikers = Enumerable.Range(0, 3).Select(i => new Texture("striker skin " + i)).ToArray();
        ray.boardstex = Enumerable.Range(0, 3).Select(i => new Texture("board skin " + i)).ToArray();
        GameObject.Find("cntrlbtn").GetComponent<Image>().sprite = ray.cntrlbtnsprite[0];
    }

    /// <summary>
    /// Gives a script's empty public fields the scene object of the field's name (or of its alias),
    /// or a plain object of that name holding the component the field asks for.
    /// </summary>
    private static void Wire(MonoBehaviour script)
    {
        // DeclaredOnly leaves fields inherited from a base script unset; value-type fields are
        // never null and so are skipped.
        foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (f.GetValue(script) != null) continue;
            // An alias maps a field to an object of another name, as player1 to Striker; otherwise
            // the field's own name is used. alias stays null when there is none, which the
            // Material case tests.
            string name = aliases.TryGetValue(f.Name, out var alias) ? alias : f.Name;
            var t = f.FieldType;
            // A component field gets the named object's component of that type, added if missing;
            // a material field with an alias shares that object's renderer material, boardmaterial
            // being the Board's, else gets a new one named for the field; other types stay null.
            if (t == typeof(GameObject)) f.SetValue(script, Named(name));
            else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(script, Named(name).GetComponent(t) ?? Named(name).AddComponent(t));
            else if (t == typeof(Material)) f.SetValue(script, alias != null ? Named(alias).GetComponent<Renderer>().material : new Material(name));
            else if (t == typeof(AudioClip)) f.SetValue(script, new AudioClip(name));
        }
    }
}
