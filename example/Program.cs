// The start: the host's part of the Unity player. Builds both scenes from src/, runs the frames, takes typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Game.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using static Game.Scripts.BurgerIngredientType;
using Object = UnityEngine.Object;

/// <summary>
/// Main loads scene 0 and then runs one command per console line; commands either advance time
/// through Engine.Step or call menu and settings handlers directly.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each engine step lasts exactly this long, whatever the host's speed.
    /// </summary>
    public const float Frame = 1 / 60f;
    const string Commands = "commands: wait S | mouse X Y | start | continue | settings | exit | fullscreen 0|1 | resolution N | save | look";

    public static void Main()
    {
        // Setup must come first, because LoadScene looks scenes up in buildList, which Setup
        // fills.
        Setup();
        SceneManager.LoadScene(0);
        // The loop ends at end of input, where ReadLine gives null, or before the next read once
        // Application.Quit has set quitRequested, as exit can.
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
            Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    public static void Setup()
    {
        // The array order fixes the build indices: 0 is the menu and 1 is the kitchen.
        SceneManager.buildList = new Action[] { Menu, Kitchen };
        Mouse.current = new Mouse();
    }

    public static void Run(float seconds)
    {
        // seconds / Frame is rounded to the nearest whole frame, with ties going to even: wait 0.5
        // gives 30 steps, wait 0.01 gives 1, and wait 0.005 or a negative time gives none.
        for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
            Engine.Step(Frame);
    }

    /// <summary>
    /// Private fields declared on a base class are not found, and an unknown name gives null.
    /// </summary>
    public static FieldInfo Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    /// <summary>
    /// A non-numeric word throws FormatException, and a missing argument also throws; either one
    /// leaves Main uncaught and ends the program.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Command(string[] words)
    {
        // The menu's buttons work only while it shows (Settings sits on its root).
        var settings = Object.FindObjectOfType<Settings>();
        // When settings is null, menu is null too, and every menu and settings command below does
        // nothing.
        var menu = settings != null ? Object.FindObjectOfType<MainMenuActions>() : null;
        var mouse = Mouse.current;
        // A blank line gives null, which falls to default and prints the help.
        switch (words.FirstOrDefault()) {
            case "wait": Run(Number(words[1])); break;
            case "mouse":
                var point = new Vector2(Number(words[1]), Number(words[2]));
                // Delta is added to rather than replaced, so mouse commands in a row sum: from (0,
                // 0), moving to (10, 5) and then (20, 5) adds (20, 5) in all.
                mouse.delta.value += point - mouse.position.value;
                mouse.position.value = point;
                break;
            case "start": menu?.StartGame(); break;
            case "continue": menu?.StartLastCheckPoint(); break;
            case "settings": menu?.Settings(); break;
            case "exit": menu?.ExitGame(); break;
            case "fullscreen": settings?.SetFullscreen(words[1] == "1"); break;
            case "resolution":
                // The setter clamps the index and raises onValueChanged only if the value changed;
                // Menu wires that event to Settings.SetResolution.
                var dropdown = Object.FindObjectOfType<Dropdown>();
                if (dropdown != null)
                    dropdown.value = int.Parse(words[1]);
                break;
            case "save": settings?.SaveSettings(); break;
            case "look": Look(); break;
            default: Console.WriteLine(Commands); break;
        }
    }

    // The plain stand-in for the renderer.
    static void Look()
    {
        var screen = Screen.currentResolution;
        Console.WriteLine($"screen {screen.width}x{screen.height} fullscreen {Screen.fullScreen}, cursor {(Cursor.visible ? "shown" : "hidden")}");
        // Only objects active in the hierarchy are listed, one line each.
        foreach (var go in Engine.objects.Where(g => g.activeInHierarchy)) {
            var line = go.name + " " + go.transform.position;
            // Disabled renderers are left out.
            if (go.GetComponent<SpriteRenderer>() is { enabled: true } renderer)
                line += $" sprite {renderer.sprite?.name} order {renderer.sortingOrder}";
            if (go.GetComponent<TextMeshProUGUI>() is { } label)
                line += $" text \"{label.text}\"";
            if (go.GetComponent<Dropdown>() is { } dropdown)
                line += $" shows {dropdown.captionText}";
            if (go.GetComponent<CanvasGroup>() is { } group)
                line += " alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture);
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// The position is set after parenting, so x and y are relative to the parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // Sets serialized fields by name, as Unity's scene loader does.
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        // Fields come as name, value pairs such as "_delay", 1f, and are set after AddComponent
        // returns; an odd count or an unknown name throws.
        var component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            Field(component, (string)fields[i]).SetValue(component, fields[i + 1]);
        return component;
    }

    static SpriteRenderer Draw(GameObject go, string sprite, int sortingOrder = 0)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite { name = sprite };
        renderer.sortingOrder = sortingOrder;
        return renderer;
    }

    static Collider2D Box(GameObject go, float width, float height, bool isTrigger)
    {
        // Width and height are full sizes; the overlap test compares half of each around the
        // object's position.
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    static void Menu()
    {
        var screen = Screen.currentResolution;
        // The canvas is centred on the resolution current at build time, e.g. (960, 540) at the
        // default 1920x1080.
        var canvas = Make("Canvas", null, screen.width / 2f, screen.height / 2f, typeof(RectTransform), typeof(Canvas));
        var cursor = Make("Cursor", canvas, 0, 0, typeof(RectTransform));
        Draw(cursor, "cursor", 100);
        Add<CursorMoover>(canvas, "_canvas", canvas.GetComponent<Canvas>(), "_cursorRect", cursor.transform, "_hotspotOffset", new Vector2(12, -12));
        var menu = Make("Menu", canvas);
        var page = Make("Page", menu);
        var mainPanel = Make("MainPanel", page);
        var settingsPanel = Make("SettingsPanel", page);
        var dropdown = Make("ResolutionDropdown", settingsPanel).AddComponent<Dropdown>();
        var settings = menu.AddComponent<Settings>();
        settings._resolutionDropdown = dropdown;
        dropdown.onValueChanged.AddListener(settings.SetResolution);
        Add<MenuRotater>(page, "mainPanel", mainPanel, "settingsPanel", settingsPanel);
        Add<MainMenuActions>(Make("MainMenuActions", null), "_menu", menu);
        var splash = Make("Splash", canvas);
        var video = splash.AddComponent<VideoPlayer>();
        video.length = 3;
        Add<SplashScreneDisplay>(splash, "_splashPanel", splash, "_videoPlayer", video, "_menuActivator", menu);
    }

    static void Kitchen()
    {
        var ingredients = ScriptableObject.CreateInstance<IngredientsDataBase>();
        // Each enum value but None gets one asset, in ascending value order.
        ingredients.Ingredients = Enum.GetValues<BurgerIngredientType>().Where(type => type != None).Select(IngredientAsset).ToList();
        var recipes = ScriptableObject.CreateInstance<BurgerRecipesDatabase>();
        // All three recipes share these assets, so Patty is one object in each of them; a type
        // with no asset would make Recipe throw.
        recipes._recipes = new List<BurgerRecipe> {
            Recipe(Difficulties.Easy, ingredients, BottomBun, Patty, TopBun),
            Recipe(Difficulties.Normal, ingredients, BottomBun, Patty, Cheese, Lettuce, TopBun),
            Recipe(Difficulties.Hard, ingredients, BottomBun, Patty, Cheese, Tomato, Onion, Pickle, Ketchup, TopBun),
        };

        var customers = Enumerable.Range(1, 3).Select(i => Make("Customer" + i, null, -5, 2)).ToList();
        customers.ForEach(customer => {
            Draw(customer, customer.name);
            customer.SetActive(false);
        });
        var board = Make("OrderBoard", null, 5, 4);
        // The slots step 0.5 down from the board: Slot0 sits at local y 0 and Slot9 at -4.5.
        var slots = Enumerable.Range(0, 10).Select(i => Draw(Make("Slot" + i, board, 0, -0.5f * i), null)).ToList();
        var orchestrator = Add<CustomerOrchestrator>(Make("CustomerOrchestrator", null),
            "_customers", customers, "_patternImages", slots, "_burgerRecipesDatabase", recipes);

        var startLabel = Make("StartLabel", null, 0, 1, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(CanvasGroup));
        var startLabelAnimator = Add<StartLabelAnimator>(startLabel,
            "_startLabel", startLabel.GetComponent<TextMeshProUGUI>(), "_canvasGroup", startLabel.GetComponent<CanvasGroup>());
        var timer = Make("Timer", null, 0, 1, typeof(RectTransform), typeof(CanvasGroup));
        var timerLabel = Make("TimerLabel", timer, 0, 0, typeof(RectTransform), typeof(TextMeshProUGUI));
        Add<Timer>(timer, "_customerOrchestrator", orchestrator, "_timerLabel", timerLabel.GetComponent<TextMeshProUGUI>(),
            "_timerCanvasGroup", timer.GetComponent<CanvasGroup>(), "_startLabelAnimator", startLabelAnimator);

        // Select is lazy: the five SpawnPoint objects, at x from -3 to 3 and y 6, are made only
        // when ToArray runs below, after the ObjectSpawner object; enumerating spawnPoints again
        // would make five more.
        var spawnPoints = new[] { -3f, -1.5f, 0, 1.5f, 3f }.Select(x => Make("SpawnPoint", null, x, 6).AddComponent<SpawnPoint>().SpawnRoot);
        Add<ObjectSpawner>(Make("ObjectSpawner", null), "_timer", timer.GetComponent<Timer>(), "_allIngredients", ingredients,
            "_spawnPoints", spawnPoints.ToArray(), "_delay", 1f);

        var pan = Make("Pan", null, 0, -3);
        Draw(pan, "pan", 1);
        pan.AddComponent<PanMover>();
        Box(pan, 2, 0.4f, true);
        // BasePoint, at local y 0.2, sits on the top edge of the pan's 0.4-high box.
        var stack = Add<BurgerStack>(pan, "basePoint", Make("BasePoint", pan, 0, 0.2f).transform, "stackRoot", Make("StackRoot", pan).transform);
        Add<PanCatcher>(pan, "burgerStack", stack);
    }

    static Game.Scripts.Ingredient IngredientAsset(BurgerIngredientType type)
    {
        var prefab = Make(type.ToString(), null);
        var icon = Draw(prefab, type.ToString()).sprite;
        prefab.AddComponent<Rigidbody2D>();
        Box(prefab, 1, 0.3f, false);
        // The body box spans local y -0.15 to 0.15, so this trigger covers 0.15 to 0.35 and starts
        // at the body's top edge.
        var top = Make("Top", prefab, 0, 0.25f);
        Box(top, 1, 0.2f, true);
        // The catcher and the mover are added while the arguments are evaluated, before the
        // Ingredient component.
        Add<Ingredient>(prefab, "topCatcher", top.AddComponent<IngredientCatcher>(), "_move", prefab.AddComponent<IngredientMover>());
        Engine.Prefab(prefab);
        var asset = ScriptableObject.CreateInstance<Game.Scripts.Ingredient>();
        asset.name = type.ToString();
        asset.Ingredients = new IngredientPrefabEntry { Type = type, Prefab = prefab, Icon = icon };
        return asset;
    }

    static BurgerRecipe Recipe(Difficulties difficulties, IngredientsDataBase ingredients, params BurgerIngredientType[] types)
    {
        var recipe = ScriptableObject.CreateInstance<BurgerRecipe>();
        recipe.name = difficulties + " burger";
        recipe.difficulties = difficulties;
        // Each type maps to the first asset of that type.
        recipe.Recipe = types.Select(type => ingredients.Ingredients.First(i => i.Ingredients.Type == type)).ToList();
        return recipe;
    }
}
