/*
 * Drives the game's scenes frame by frame and checks them end to end: the splash and main menu in
 * scene 0 (settings, continue, exit) and the kitchen in scene 1 (orders, countdown, spawning, pan
 * and stacking). The constructor gives each test its own PlayerPrefs temp file, timeScale 1 and a
 * 1920x1080 fullscreen screen, then calls Program.Setup, and Dispose deletes the file. Tests load
 * scenes by build index, advance them with Program.Run or single Engine.Step frames, and reach
 * private fields by reflection through Program.Field. All tests share static engine state, so the
 * assembly attribute turns off parallel runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobsTests : IDisposable
{
    public JobsTests()
    {
        // A fresh empty prefs file for each test keeps saved settings from one test out of the
        // next.
        PlayerPrefs.path = Path.GetTempFileName();
        Time.timeScale = 1;
        Screen.SetResolution(1920, 1080, true);
        Program.Setup();
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    /// <summary>
    /// Reads a private field by reflection and casts it, so a wrong T throws InvalidCastException.
    /// </summary>
    static T Get<T>(object target, string field) => (T)Program.Field(target, field).GetValue(target);
    static List<Ingredient> Ingredients() => Engine.objects.Select(g => g.GetComponent<Ingredient>()).Where(i => i != null).ToList();
    /// <summary>
    /// Rounds to three decimals so that float drift doesn't break tuple equality; e.g. 1.99996
    /// becomes 2.0.
    /// </summary>
    static (double, double) At(Ingredient i) => (Math.Round(i.transform.position.x, 3), Math.Round(i.transform.position.y, 3));
    static List<SpriteRenderer> Board() => Get<List<SpriteRenderer>>(Find<CustomerOrchestrator>(), "_patternImages");

    /// <summary>
    /// Instantiates the first database ingredient's prefab at (x, y), bypassing the spawner's
    /// timing, and returns its Ingredient component.
    /// </summary>
    static Ingredient Drop(float x, float y) => Object.Instantiate(Get<IngredientsDataBase>(Find<ObjectSpawner>(), "_allIngredients")
        .Ingredients[0].Ingredients.Prefab, new Vector3(x, y, 0), Quaternion.identity).GetComponent<Ingredient>();

    static void Load(int scene, float seconds)
    {
        SceneManager.LoadScene(scene);
        Program.Run(seconds);
    }

    [Fact]
    public void SplashPlaysWithTimeStoppedThenGivesWayToTheMenu()
    {
        // Together with the next check, this pins the splash's end between 2.9 and 3.1 s: before
        // it, time is frozen and there is no menu; after it, time runs again and the menu has
        // replaced the splash.
        Load(0, 2.9f);
        Assert.True(Time.timeScale == 0 && Find<Settings>() == null);
        Program.Run(0.2f);
        Assert.True(Time.timeScale == 1 && Find<Settings>() != null && Find<SplashScreneDisplay>() == null);
    }

    [Fact]
    public void CursorIsHiddenWhileTheMenuIsUpAndItsImageFollowsTheMouse()
    {
        Load(0, 3.1f);
        Mouse.current.position.value = new Vector2(100, 200);
        Program.Run(0.1f);
        Assert.False(Cursor.visible);
        // Mouse (100, 200) minus half the 1920x1080 screen gives (-860, -340); adding the (+12,
        // -12) offset gives (-848, -352).
        Assert.Equal(new Vector2(100 - 960 + 12, 200 - 540 - 12), Get<RectTransform>(Find<CursorMoover>(), "_cursorRect").anchoredPosition);
        SceneManager.LoadScene(1);
        // The cursor is visible before any kitchen frame has run, so it is restored while the menu
        // is removed.
        Assert.True(Cursor.visible);
        Program.Run(0.1f);
    }

    [Fact]
    public void SettingsTurnsThePageToTheSettingsPanelAndBack()
    {
        Load(0, 3.1f);
        var page = Find<MenuRotater>();
        Find<MainMenuActions>().Settings();
        Program.Run(0.5f);
        Assert.True(page.transform.localEulerAngles.y > 30 && Find<Dropdown>() == null);
        Program.Run(1.1f);
        Assert.True(page.transform.localEulerAngles.y < 0.01f && Find<Dropdown>() != null);
        Find<MainMenuActions>().Settings();
        Program.Run(1.6f);
        Assert.Null(Find<Dropdown>());
    }

    [Fact]
    public void SettingsListTheResolutionsAndApplyTheChosenOneAndTheWindowMode()
    {
        Screen.fullScreen = false;
        Load(0, 3.1f);
        var dropdown = Find<Settings>()._resolutionDropdown;
        // fullScreen was cleared before loading, so its being true here shows that the menu
        // applies fullscreen itself when nothing has been saved.
        Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080", "2560x1440" }, dropdown.options);
        Assert.True(dropdown.captionText == "1920x1080" && Screen.fullScreen);
        dropdown.value = 0;
        Find<Settings>().SetFullscreen(false);
        // Setting the dropdown value applies resolutions[0], listed as 1280x720, at once, without
        // a save.
        Assert.True(Screen.currentResolution.Equals(Screen.resolutions[0]) && !Screen.fullScreen);
    }

    [Fact]
    public void SavedSettingsAreAppliedWhenTheMenuStartsAgain()
    {
        Load(0, 3.1f);
        Find<Settings>()._resolutionDropdown.value = 1;
        Find<Settings>().SetFullscreen(false);
        Find<Settings>().SaveSettings();
        // Resets the screen, so only the saved prefs can bring back index 1 in windowed mode on
        // the second load.
        Screen.SetResolution(1920, 1080, true);
        Load(0, 3.1f);
        Assert.True(Screen.currentResolution.Equals(Screen.resolutions[1]) && !Screen.fullScreen);
    }

    [Fact]
    public void StartLoadsTheKitchen()
    {
        Load(0, 3.1f);
        Find<MainMenuActions>().StartGame();
        Program.Run(0.1f);
        Assert.NotNull(Find<CustomerOrchestrator>());
    }

    [Fact]
    public void ContinueStaysWithoutACheckpointAndLoadsTheLastOne()
    {
        Load(0, 3.1f);
        Find<MainMenuActions>().StartLastCheckPoint();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Without a checkpoint, Continue leaves scene 0 active; spending 0.1 s in scene 1 is what
        // gives the later Continue a checkpoint to load.
        Load(1, 0.1f);
        Load(0, 3.1f);
        Find<MainMenuActions>().StartLastCheckPoint();
        Program.Run(0.1f);
        Assert.NotNull(Find<CustomerOrchestrator>());
    }

    [Fact]
    public void ExitQuits()
    {
        Load(0, 3.1f);
        Find<MainMenuActions>().ExitGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ACustomerOrdersARecipeThatTheBoardShowsAndTheCountdownIsRequested()
    {
        SceneManager.LoadScene(1);
        BurgerRecipe ordered = null;
        // The handler is subscribed before the first frame so that the first selection is
        // captured.
        Find<CustomerOrchestrator>().OnRecipeSelected += recipe => ordered = recipe;
        Program.Run(0.1f);
        Assert.Single(Get<List<GameObject>>(Find<CustomerOrchestrator>(), "_customers"), customer => customer.activeSelf);
        var board = Board();
        // E.g. a four-ingredient recipe on a board of N slots expects its four icons in order,
        // followed by N - 4 null sprites.
        Assert.Equal(ordered.Recipe.Select(i => i.Ingredients.Icon).Concat(new Sprite[board.Count - ordered.Recipe.Count]), board.Select(s => s.sprite));
        Assert.Equal("3", Get<TextMeshProUGUI>(Find<Timer>(), "_timerLabel").text);
    }

    [Fact]
    public void TheBoardSkipsEmptyEntriesAndHidesTheSlotsLeft()
    {
        SceneManager.LoadScene(1);
        var recipes = Get<BurgerRecipesDatabase>(Find<CustomerOrchestrator>(), "_burgerRecipesDatabase")._recipes;
        recipes.RemoveRange(1, recipes.Count - 1);
        // The single recipe left now has a null entry and a blank Ingredient asset at indices 1
        // and 2; the board must skip both, so the three real entries fill the first three slots.
        recipes[0].Recipe.InsertRange(1, new[] { null, ScriptableObject.CreateInstance<Game.Scripts.Ingredient>() });
        Program.Run(0.1f);
        Assert.Equal(new[] { "BottomBun", "Patty", "TopBun" }, Board().Where(s => s.enabled).Select(s => s.sprite.name));
        Assert.All(Board().Skip(3), s => Assert.Null(s.sprite));
    }

    [Fact]
    public void CountdownShowsThreeTwoOneThenStartAndEnds()
    {
        SceneManager.LoadScene(1);
        int selections = 0;
        Find<CustomerOrchestrator>().OnRecipeSelected += _ => selections++;
        var label = Get<TextMeshProUGUI>(Find<Timer>(), "_timerLabel");
        var shown = new List<string>();
        // A label value is recorded only when it changes, so the list holds each value shown, once
        // and in order.
        for (int frame = 0; frame < 190; frame++) {
            Engine.Step(Program.Frame);
            if (shown.LastOrDefault() != label.text)
                shown.Add(label.text);
        }
        Assert.True(shown.SequenceEqual(new[] { "3", "2", "1", "0" }) && selections == 2);
        var start = Find<StartLabelAnimator>().GetComponent<TextMeshProUGUI>();
        Program.Run(0.3f);
        // START!!! is fully opaque 0.3 s after the count ends and has faded to alpha 0 one second
        // later.
        Assert.True(start.text == "START!!!" && start.GetComponent<CanvasGroup>().alpha == 1);
        Program.Run(1);
        Assert.Equal(0, start.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void IngredientsFallFromSpawnPointsOnceTheCountdownEndsOrTheSpawnerWarns()
    {
        // Console output is captured so the spawner's warnings can be checked, and it is restored
        // before the asserts run.
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Load(1, 3.5f);
        // Nothing has spawned by 3.5 s, but exactly one ingredient has spawned by 4.1 s.
        Assert.Empty(Ingredients());
        Program.Run(0.6f);
        var ingredient = Assert.Single(Ingredients()).transform;
        var height = ingredient.position.y;
        Assert.Contains(ingredient.position.x, new[] { -3f, -1.5f, 0, 1.5f, 3f });
        Program.Field(Find<ObjectSpawner>(), "_spawnPoints").SetValue(Find<ObjectSpawner>(), new Transform[0]);
        Program.Run(0.5f);
        // A fall of 5 units in 0.5 s means 10 units per second, compared to one decimal place.
        Assert.Equal(height - 5, ingredient.position.y, 1);
        Program.Run(0.5f);
        Get<IngredientsDataBase>(Find<ObjectSpawner>(), "_allIngredients").Ingredients.Clear();
        Program.Run(1);
        Console.SetOut(console);
        Assert.Contains("Warning: No spawn points\nWarning: No ingredients to spawn", log.ToString());
        // Neither the empty spawn points nor the empty database produced a second ingredient.
        Assert.Single(Ingredients());
    }

    [Fact]
    public void PanFollowsTheMouseSmoothlyWithinItsLimitsAndStandsWithoutOne()
    {
        Load(1, 0.1f);
        var pan = Find<PanMover>().transform;
        Assert.True(Cursor.lockState == CursorLockMode.Locked && !Cursor.visible);
        Mouse.current.delta.value = new Vector2(50, 0);
        Engine.Step(Program.Frame);
        var smoothed = pan.position.x;
        // Smoothing moves the pan only part of the way toward a 50-pixel delta within one frame.
        Assert.InRange(smoothed, 0.1f, 0.9f);
        Mouse.current = null;
        Program.Run(0.1f);
        Assert.Equal(smoothed, pan.position.x);
        // Setup gives back a mouse; a 1000-pixel delta then pushes the pan to its limit at x = 3.
        Program.Setup();
        Mouse.current.delta.value = new Vector2(1000, 0);
        Program.Run(1);
        Assert.Equal(3, pan.position.x, 3);
    }

    [Fact]
    public void IngredientsFallingOnThePanStackUpAndMoveWithItAndNothingElseCatches()
    {
        Load(1, 0.1f);
        var first = Drop(0, 0);
        var aside = Drop(-2, 0);
        // Stopped beside the pan, this ingredient tests that only the pan and the stack catch
        // falling ones.
        aside.GetComponent<IngredientMover>().StopMove();
        var missed = Drop(-2, 2);
        Program.Run(0.5f);
        var second = Drop(0, 0);
        Program.Run(0.25f);
        Assert.True(second.IsStacked); // by the top of the stack, before the pan would catch it
        // Neither a null nor an ingredient already in the stack may change it; the sorting orders
        // 2 and 3 and the positions checked below show that both calls were ignored.
        Find<BurgerStack>().AddIngredient(null);
        Find<BurgerStack>().AddIngredient(first);
        Mouse.current.delta.value = new Vector2(100, 0);
        Program.Run(1);
        // The pan carried both ingredients to x = 2, with the second one 0.5 above the first.
        Assert.Equal((2.0, -2.8), At(first));
        Assert.Equal((2.0, -2.3), At(second));
        Assert.Equal(new[] { 2, 3 }, new[] { first, second }.Select(i => i.GetComponent<SpriteRenderer>().sortingOrder));
        Assert.True(!missed.IsStacked && missed.transform.position.y < -10);
    }
}
