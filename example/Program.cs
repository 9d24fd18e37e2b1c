// The start: does the engine's part for a scene. It builds the objects the scene's script looks up, fills
// its public fields as the scene would, and plays it from commands on standard input. Art is blank sprites.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// Builds one of two scenes from the command line and then plays it. "search" followed by integers
// builds the search scene from those integers, and anything else builds the till. Either builder
// clears the engine, creates objects in a fixed order, fills the script's fields, keeps the script
// in Script and runs one frame. Play then applies one command, advances the clock four seconds and
// returns Show's text, which lists the visible components of active objects and ends with "--". If
// a scene change to LoadingScene was asked for, Play first replaces every object with a
// LoadingScene.
if (args.Length > 0 && args[0] == "search") Scene.Search(args.Skip(1).Select(int.Parse).ToArray());
else Scene.Till();
// "wait 0" still runs one frame, since Run never runs fewer, and Play then adds forty more, so the
// first screen comes after the scene's Awake, Start and early timers.
Console.WriteLine(Scene.Play("wait 0"));
// Reads until standard input ends, printing each command's screen as soon as it is played.
for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Scene.Play(line));

public static class Scene
{
    /// <summary>
    /// The scene's main script: "click" calls its methods by name, and Play replaces it with
    /// LoadingScene when that scene is asked for.
    /// </summary>
    public static MonoBehaviour Script;
    /// <summary>
    /// Names and Prices are parallel by index, twenty each: Names[5] is Cheese and Prices[5] is 5,
    /// so carried index 5 bills 5 in the search scene.
    /// </summary>
    static string[] Names = "Apple Banana Bread Milk Eggs Cheese Rice Juice Cake Candy Tomato Carrot Potato Onion Fish Chicken Cookies Soap Tea Honey".Split(' ');
    static int[] Prices = { 2, 1, 3, 2, 4, 5, 6, 3, 8, 1, 2, 1, 2, 1, 7, 9, 4, 3, 5, 6 };
    /// <summary>
    /// Character sprites and objects are made in this order, so character index 2 is Grandma.
    /// </summary>
    static string[] Characters = { "Boy", "Girl", "Grandma" };

    public static CashRegistry Till()
    {
        // Clears objects, timers, the clock and any asked-for scene or URL, which the statics
        // would otherwise carry over from an earlier scene.
        Engine.Reset();
        Obj("GameManager").AddComponent<GameManager>();
        GameObject cal = Obj("cal");
        Calculator calculator = cal.AddComponent<Calculator>();
        // Display is made first so it is child 0 of cal, leaving children 1 to 4 for the keys.
        Art("Display", cal);
        // Key i is named "1" to "4", sends "Key1" to "Key4" and becomes child i, with Total as
        // child 5. Each button sits at x = i on y = -3, so key 3 is at (3, -3).
        for (int i = 1; i <= 5; i++) Button(i < 5 ? "" + i : "Total", cal, cal, i < 5 ? "Key" + i : "Total", i);
        // WalletAmount and RemainingBalance start with their text off, and only their objects are
        // kept because those Calculator fields are GameObjects.
        calculator.WalletAmount = Label("WalletAmount", "", null, false).gameObject;
        calculator.BillText = Label("BillText", "金额 : 0");
        calculator.BillText1 = Label("BillText1", "金额 : 0");
        calculator.RemainingBalancetext = Label("RemainingBalance", "", null, false).gameObject;
        // Empty parent whose children the tests read as the customers.
        Obj("ChracObj");
        Art("Belt").AddComponent<Animator>().enabled = false;
        GameObject sounds = Obj("Sounds");
        for (int i = 0; i < 6; i++) Obj("Sound" + i, sounds).AddComponent<AudioSource>();
        // Active but neither drawn nor animated until Calculator.Total turns both on.
        Art("HandNew1", null, true, false).AddComponent<Animator>().enabled = false;
        Art("Tray");
        CashRegistry registry = Obj("CashRegistry").AddComponent<CashRegistry>();
        registry.Charactersss = Characters.Select(n => new Sprite { name = n }).ToArray();
        registry.ShopItems = Names.Select(n => new Sprite { name = n }).ToArray();
        // Prefabs are taken out of GameObject.all, so Find, Show and the frame loop ignore them
        // until Instantiate makes a "(Clone)" copy, which its constructor adds back.
        registry.Item = Prefab("Item");
        registry.Chrac = Prefab("Customer");
        registry.Reciept = Prefab("Receipt");
        registry.Beg = Prefab("Bag");
        registry.TagText = Label("PriceTag", "", null, false);
        // HandPointer will be HandIndi's only child, so Calculator.HideHand reaches it as child 0;
        // both start hidden.
        registry.HandIndi = Art("HandIndi", null, true, false);
        Art("HandPointer", registry.HandIndi, true, false);
        registry.Wallet = Art("Wallet", null, false);
        Script = registry;
        // Every field is already set here, because Awake and Start run only inside Engine.Run, not
        // when AddComponent is called.
        Engine.Run(0);
        return registry;
    }

    /// <summary>
    /// The first four carried values are item indexes into Names and the fifth is a character
    /// index, which is 0 when fewer than five are given. A non-integer argument makes int.Parse
    /// throw before this method runs.
    /// </summary>
    public static CashRegM Search(int[] carried)
    {
        Engine.Reset();
        ShoppingManager shop = Obj("ShoppingManager").AddComponent<ShoppingManager>();
        shop.ShopedIndexs.AddRange(carried.Take(4));
        shop.PrevSelectedChar = carried.ElementAtOrDefault(4);
        GameObject main = Obj("CashRegM");
        CashRegM search = main.AddComponent<CashRegM>();
        search.SearchItems = Names.ToList();
        search.prices = Prices.ToList();
        search.GotShoppedIndexes = new List<int> { 0, 0, 0, 0 };
        // One inactive object per name, so ShoppedThings[i] is the object for item i.
        search.ShoppedThings = Names.Select(n => Art(n, null, false)).ToList();
        search.Charcters = Characters.Select(n => Art(n, null, false)).ToList();
        search.InputSearch = Obj("InputSearch");
        // The field is a child of InputSearch, so it is active only while InputSearch is. The
        // "type" command finds only active fields, so nothing is typed while the search is closed.
        search.ShopItemField = Obj("SearchField", search.InputSearch).AddComponent<InputField>();
        search.AfterShopText = Label("FoundName", "");
        search.ItemsNametxtP = Obj("ItemNames");
        search.ItemsPricetxtP = Obj("ItemPrices");
        // Name0 to Name3 and Price0 to Price3 are made in order under their parents, so child i is
        // row i.
        for (int i = 0; i < 4; i++)
        {
            Label("Name" + i, "", search.ItemsNametxtP);
            Label("Price" + i, "", search.ItemsPricetxtP);
        }
        search.TotalBill = Label("TotalBill", "");
        search.SearchingIndicator = Art("Searching", null, false);
        search.TickCross = Art("TickCross", null, false);
        // Index 0 is the tick and index 1 the cross.
        search.FoundIndicators = new List<Sprite> { new Sprite { name = "Tick" }, new Sprite { name = "Cross" } };
        search.indiii = Art("SearchIndi", null, false);
        // Sits at x 0 and starts disabled; it sends "AddTobill" to the CashRegM object, and
        // Engine.Call matches method names exactly.
        search.AddtoBillBt = Button("AddtoBill", null, main, "AddTobill", 0).gameObject;
        search.HintText = Label("HintText", "", null, false);
        search.ALL = Enumerable.Range(0, 3).Select(i => Art("ALL" + i, null, false)).ToArray();
        search.chrac0 = Art("chrac0", null, true, false);
        search.chrac0.AddComponent<DOTweenAnimation>();
        Art("Riksha").AddComponent<DOTweenAnimation>();
        Obj("HintBox").AddComponent<Image>().enabled = false;
        Art("CashRegIndi", null, true, false);
        Label("RECIETEBILLTXT", "");
        // Camera at the origin: at 60 pixels a unit, a drag to screen (460, 420) lands at world
        // (1, 2).
        Obj("Camera").AddComponent<Camera>();
        Script = search;
        Engine.Run(0);
        return search;
    }

    // One command, then a few seconds of the clock, then what the screen shows.
    public static string Play(string line)
    {
        // A blank line leaves w[0] empty, which matches no case but still advances the clock.
        string[] w = line.Trim().Split(' ');
        switch (w[0])
        {
            // Substring(5) keeps everything after "type ", spaces included; with no active
            // InputField nothing is typed.
            case "type": GameObject.FindObjectOfType<InputField>()?.text = line.Substring(5); break;
            // A missing, inactive or disabled button does nothing, since Find returns only active
            // objects and Press checks enabled.
            case "press": GameObject.Find(w[1])?.GetComponent<tk2dButton>()?.Press(); break;
            // The remaining words are parsed as ints and passed on, so "click Buttons 2" calls
            // Buttons(2). An unknown method name does nothing, and a word that is not a number
            // throws.
            case "click": Engine.Call(Script, w[1], w.Skip(2).Select(a => (object)int.Parse(a)).ToArray()); break;
            case "drag":
                Input.mousePosition = new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0);
                // Every drag ends with a release, so OnMouseUp runs right after the move.
                GameObject.Find(w[1])?.SendMessage("OnMouseDrag");
                GameObject.Find(w[1])?.SendMessage("OnMouseUp");
                break;
            case "key":
                // The key is held for exactly one frame, so GetKey is true only in that frame's
                // Update.
                Input.held.Add(Enum.Parse<KeyCode>(w[1]));
                Engine.Run(Engine.Frame);
                Input.held.Clear();
                break;
            case "wait": Engine.Run(float.Parse(w[1])); break;
        }
        // Forty frames after every command let the timers, tweens and coroutines it started finish
        // before the screen is read.
        Engine.Run(4);
        // Clearing every object imitates leaving the scene, including objects kept with
        // DontDestroyOnLoad. The type check stops this from repeating once LoadingScene is the
        // script, whose Start asks for SceneNumber during the one-second run.
        if (Engine.scene == "LoadingScene" && !(Script is LoadingScene))
        {
            GameObject.all.Clear();
            Script = Obj("LoadingScene").AddComponent<LoadingScene>();
            Engine.Run(1);
        }
        return Show();
    }

    public static string Show()
    {
        List<string> lines = new List<string>();
        // Objects come in creation order, one line per component that matches an arm below;
        // components matching none, such as Transform, add nothing.
        foreach (GameObject go in GameObject.all.Where(g => g.activeInHierarchy))
            foreach (Component c in go.components)
            {
                // Arms are tried in order, so a disabled Text gives null. For example, a lit key 1
                // gives "1: 1 at (1, -3)" from its renderer and "1 lit" from its button.
                string shown = c switch
                {
                    Text t when t.enabled => ": " + t.text,
                    InputField f => " [" + f.text + "]",
                    SpriteRenderer r when r.enabled && r.sprite != null => ": " + r.sprite.name + " at " + c.transform.position,
                    Image i when i.enabled => " shown",
                    tk2dButton b when b.enabled => " lit" + (iTween.running.ContainsKey(go) ? ", pulsing" : ""),
                    Animator a when a.enabled => " moving",
                    AudioSource s when s.isPlaying => " playing",
                    DOTweenAnimation d when d.played.Count > 0 => " played tweens " + string.Join(",", d.played),
                    _ => null
                };
                if (shown != null) lines.Add(go.name + shown);
            }
        // The asked-for scene is the last line before the "--" end marker.
        if (Engine.scene != null) lines.Add("scene asked for: " + Engine.scene);
        return string.Join("\n", lines) + "\n--";
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The sprite is named after the object; shown false keeps the object active with its renderer
    /// off.
    /// </summary>
    static GameObject Art(string name, GameObject parent = null, bool active = true, bool shown = true)
    {
        GameObject go = Obj(name, parent, active);
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite { name = name };
        renderer.enabled = shown;
        return go;
    }

    static GameObject Prefab(string name)
    {
        GameObject go = Art(name);
        GameObject.all.Remove(go);
        return go;
    }

    /// <summary>
    /// The label's object is always active; shown only enables its Text.
    /// </summary>
    static Text Label(string name, string text, GameObject parent = null, bool shown = true)
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        label.enabled = shown;
        return label;
    }

    /// <summary>
    /// Buttons start disabled, so a press does nothing until the scene's script enables them.
    /// </summary>
    static tk2dButton Button(string name, GameObject parent, GameObject target, string message, float x)
    {
        tk2dButton button = Art(name, parent).AddComponent<tk2dButton>();
        button.transform.position = new Vector3(x, -3, 0);
        button.targetObject = target;
        button.messageName = message;
        button.enabled = false;
        return button;
    }
}
