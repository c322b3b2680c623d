/*
 * Runs each game script through the engine stub as the engine would: it builds objects with Add,
 * sends Start, Update, Awake or trigger messages with Send, and checks the texts, sprites, prefs
 * and physics values the scripts leave behind. Settings go in through PlayerPrefs and key presses
 * through Input, both static, so helpers reset what they rely on: Season writes all four sponsor
 * keys, and SpinWheel clears the held keys. Objects from one test stay in the stub's scene for the
 * rest of the run, where FindObjectOfType still finds them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// One class, so that no two tests share the engine's static state (PlayerPrefs, Input, the scene) at once.
public class ScriptTests
{
    static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();
    static void Send(Component c, string message, object value = null) => c.gameObject.SendMessage(message, value);
    /// <summary>
    /// A blank width × 1 texture whose pixels are all zero, alpha included, so every pixel starts
    /// transparent.
    /// </summary>
    static Sprite Art(int width = 1) => new Sprite { texture = new Texture2D(width, 1), rect = new Rect(0, 0, width, 1) };

    static void SaveDriver()
    {
        foreach (var (key, value) in new[] { ("PlayerName", "Ana"), ("TeamName", "Falcons"), ("Gender", "Female"), ("Age", "24") })
            PlayerPrefs.SetString(key, value);
        // With Nation at 1, the second of two flags is the one the card, livery and season tests
        // expect.
        PlayerPrefs.SetInt("Nation", 1);
    }

    [Fact]
    public void DriverCardFollowsTheSavedDriver()
    {
        SaveDriver();
        var card = Add<CardUpdateSC>();
        (card.cardDriverName, card.cardTeamName, card.cardGender, card.cardAge) = (Add<Text>(), Add<Text>(), Add<Text>(), Add<Text>());
        (card.cardNation, card.cardNationImages) = (Add<Image>(), new[] { Art(), Art() });
        Send(card, "Update");
        Assert.Equal(new[] { "Ana", "Falcons", "Female", "24" }, new[] { card.cardDriverName.text, card.cardTeamName.text, card.cardGender.text, card.cardAge.text });
        Assert.Same(card.cardNationImages[1], card.cardNation.sprite);
    }

    [Fact]
    public void LiveryShowsNameTeamAndNationFlag()
    {
        SaveDriver();
        var car = Add<TextUpdateSC>();
        (car.RightDoorPlayerName, car.LeftDoorPlayerName, car.BackWindowTeamName) = (Add<TextMesh>(), Add<TextMesh>(), Add<TextMesh>());
        (car.RightBumperFlag, car.LeftBumperFlag) = (Add<MeshRenderer>(), Add<MeshRenderer>());
        car.NationImages = new[] { Art().texture, Art().texture };
        Send(car, "Update");
        Assert.Equal(new[] { "Ana", "Ana", "Falcons" }, new[] { car.RightDoorPlayerName.text, car.LeftDoorPlayerName.text, car.BackWindowTeamName.text });
        Assert.Same(car.NationImages[1], car.RightBumperFlag.material.mainTexture);
        Assert.Same(car.NationImages[1], car.LeftBumperFlag.material.mainTexture);
    }

    static SeasonFinished Season(params int[] sponsorsChosen)
    {
        // Every sponsor key is written, 1 if chosen and 0 if not, so a choice left in the shared
        // PlayerPrefs by an earlier test cannot change the logo.
        for (int i = 1; i <= 4; i++) PlayerPrefs.SetInt($"SPONSOR{i}CHOOSEN", sponsorsChosen.Contains(i) ? 1 : 0);
        var season = Add<SeasonFinished>();
        (season.PlayerFlag, season.PlayerNameText, season.PlayerPointText) = (Add<Image>(), Add<Text>(), Add<Text>());
        (season.TeamLogo, season.TeamNameText, season.TeamPointText) = (Add<Image>(), Add<Text>(), Add<Text>());
        season.PlayerFlags.AddRange(new[] { Art(), Art() });
        season.TeamLogos.AddRange(new[] { Art(), Art(), Art(), Art() });
        Send(season, "Update");
        return season;
    }

    [Fact]
    public void SeasonResultsShowNamesFlagSponsorAndPoints()
    {
        SaveDriver();
        // The player's points come from opponent18points (25) and the team's from team9points
        // (40), as the assertion below pairs them.
        PlayerPrefs.SetInt("team9points", 40);
        PlayerPrefs.SetInt("opponent18points", 25);
        // Sponsor 2 alone is chosen, so the logo expected is TeamLogos[1].
        var season = Season(2);
        Assert.Equal(new[] { "Ana", "Falcons", "Point : " + 25, "Point : " + 40 },
            new[] { season.PlayerNameText.text, season.TeamNameText.text, season.PlayerPointText.text, season.TeamPointText.text });
        Assert.Same(season.PlayerFlags[1], season.PlayerFlag.sprite);
        Assert.Same(season.TeamLogos[1], season.TeamLogo.sprite);
    }

    [Fact]
    public void HighestNumberedChosenSponsorWins()
    {
        var season = Season(1, 3);
        // With sponsors 1 and 3 chosen, the logo at index 2, sponsor 3's, is the one shown.
        Assert.Same(season.TeamLogos[2], season.TeamLogo.sprite);
    }

    [Fact]
    public void OffRoadFlagFollowsOnlyThePlayer()
    {
        // Preset to 1 so that the first assertion shows that Start resets it to 0.
        PlayerPrefs.SetInt("OFFROAD", 1);
        var road = Add<OffRoad>();
        var (player, other) = (Add<Collider>(), Add<Collider>());
        player.gameObject.tag = "Player";
        Send(road, "Start");
        Assert.Equal(0, PlayerPrefs.GetInt("OFFROAD"));
        // The other collider keeps the default tag Untagged, so neither entering nor leaving with
        // it changes the flag.
        Send(road, "OnTriggerEnter", other);
        Assert.Equal(0, PlayerPrefs.GetInt("OFFROAD"));
        Send(road, "OnTriggerEnter", player);
        Assert.Equal(1, PlayerPrefs.GetInt("OFFROAD"));
        Send(road, "OnTriggerExit", other);
        Assert.Equal(1, PlayerPrefs.GetInt("OFFROAD"));
        Send(road, "OnTriggerExit", player);
        Assert.Equal(0, PlayerPrefs.GetInt("OFFROAD"));
    }

    [Fact]
    public void CheckpointsAreListedAndNamedByType()
    {
        var container = Add<CheckpointContainer>();
        var (trap, timed) = (Add<Checkpoint>(), Add<Checkpoint>());
        timed.checkpointType = Checkpoint.CheckpointType.TimeCheckpoint;
        trap.transform.SetParent(container.transform);
        timed.transform.SetParent(container.transform);
        Send(container, "Update");
        // The container lists its own transform first, then its children in the order they were
        // parented.
        Assert.Equal(new[] { container.transform, trap.transform, timed.transform }, container.checkpoints);
        // Each checkpoint is renamed with its type in brackets; the first one shows SpeedTrap, the
        // type it had by default.
        Assert.Equal(new[] { "CheckpointContainer", "Checkpoint(SpeedTrap)", "Checkpoint(TimeCheckpoint)" }, container.checkpoints.Select(t => t.name));
    }

    [Fact]
    public void SteeringMapsHorizontalToZeroOne()
    {
        var animator = Add<Animator>();
        var driver = animator.gameObject.AddComponent<DriverControllerScript>();
        Send(driver, "Start");
        Input.axes["Horizontal"] = -0.5f;
        Send(driver, "Update");
        // Horizontal -0.5 gives Steer 0.25.
        Assert.Equal((-0.5f + 1) / 2, animator.GetFloat("Steer"));
    }

    static (Rigidbody, float) SpinWheel(KeyCode key, float acceleration, int frames)
    {
        var body = Add<Rigidbody>();
        var wheel = body.gameObject.AddComponent<ExampleWheelController>();
        (wheel.acceleration, wheel.motionVectorRenderer) = (acceleration, Add<MeshRenderer>());
        Send(wheel, "Start");
        Input.keysHeld.Add(key);
        for (int i = 0; i < frames; i++) Send(wheel, "Update");
        // Input is static, so the held keys are cleared before the next caller spins a wheel.
        Input.keysHeld.Clear();
        return (body, wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")));
    }

    [Fact]
    public void UpArrowSpinsTheWheelAndBlursIt()
    {
        var (body, motion) = SpinWheel(KeyCode.UpArrow, 10, 3);
        Assert.True(body.angularVelocity.x < 0);
        // Motion is the x spin over 100 with its sign turned: UpArrow spins x negative, so the
        // motion comes out positive.
        Assert.Equal(-body.angularVelocity.x / 100, motion);
    }

    [Fact]
    public void DownArrowSpinsBackAndMotionIsClamped()
    {
        var (body, motion) = SpinWheel(KeyCode.DownArrow, 1000, 5);
        // After 5 frames at acceleration 1000, the spin over 100 is past 0.25, so the raw motion
        // would be below -0.25, yet it is held at -0.25.
        Assert.True(body.angularVelocity.x / 100 > 0.25f);
        Assert.Equal(-0.25f, motion);
    }

    [Fact]
    public void GuardMakesOneForcedEventSystem()
    {
        Send(Add<EventSystemChecker>(), "Awake");
        var made = UnityEngine.Object.FindObjectOfType<EventSystem>();
        Assert.Equal("EventSystem", made.name);
        Assert.True(made.GetComponent<StandaloneInputModule>().forceModuleActive);
        // A second guard finds the EventSystem the first one made and adds none.
        Send(Add<EventSystemChecker>(), "Awake");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<EventSystem>());
    }

    /// <summary>
    /// The MenuScript is taken from the menu's own object, and its state and sound source are set
    /// before Start.
    /// </summary>
    static Menu_RaceTypeSelection Menu(MenuScript.MenuState state)
    {
        var menu = Add<Menu_RaceTypeSelection>();
        var script = menu.GetComponent<MenuScript>();
        (script.menuState, script.buttonSFX) = (state, Add<AudioSource>());
        (menu.raceTypeField, menu.lapField, menu.opponentField) = (Add<InputField>(), Add<InputField>(), Add<InputField>());
        Send(menu, "Start");
        return menu;
    }

    [Fact]
    public void MenuButtonChangesValueShowsItAndPlaysSound()
    {
        var menu = Menu(MenuScript.MenuState.TrackSelection);
        int laps = menu.laps;
        menu.AddLap();
        Send(menu, "Update");
        Assert.Equal(laps + 1, menu.laps);
        Assert.Equal(menu.laps.ToString(), menu.lapField.text);
        Assert.True(menu.GetComponent<MenuScript>().buttonSFX.isPlaying);
    }

    [Fact]
    public void MenuValuesStayInTheirBounds()
    {
        var menu = Menu(MenuScript.MenuState.TrackSelection);
        // From the race type Start sets, going back stays at 1, Circuit, and five steps forward
        // stop at 5, Checkpoint.
        menu.PrevRaceType();
        Send(menu, "Update");
        Assert.Equal((1, "Circuit"), (menu.raceType, menu.raceTypeField.text));
        for (int i = 0; i < 5; i++) menu.NextRaceType();
        Send(menu, "Update");
        Assert.Equal((5, "Checkpoint"), (menu.raceType, menu.raceTypeField.text));
        (menu.laps, menu.opponents) = (1, menu.maxOpponents);
        menu.MinusLap();
        menu.AddOpponent();
        Assert.Equal((1, menu.maxOpponents), (menu.laps, menu.opponents));
        menu.opponents = 0;
        menu.MinusOpponent();
        Assert.Equal(0, menu.opponents);
    }

    [Fact]
    public void RaceTypeLabelIsWrittenOnlyInTrackSelection()
    {
        var menu = Menu(MenuScript.MenuState.MainMenu);
        Send(menu, "Update");
        // In MainMenu the race type field is never written and keeps its null, while the lap field
        // is still written.
        Assert.Null(menu.raceTypeField.text);
        Assert.Equal(menu.laps.ToString(), menu.lapField.text);
    }

    // Transparent on the left, opaque on the right, shown 200x100 around the origin.
    static AlphaButtonClickMask Mask(bool readable)
    {
        var mask = Add<AlphaButtonClickMask>();
        var image = mask.GetComponent<Image>();
        image.sprite = Art(2);
        image.sprite.texture.SetPixel(1, 0, new Color(1, 1, 1, 1));
        image.sprite.texture.isReadable = readable;
        image.rectTransform.rect = new Rect(-100, -50, 200, 100);
        Send(mask, "Start");
        return mask;
    }

    [Fact]
    public void ClickMaskPassesClicksOnTransparentPixels()
    {
        var mask = Mask(true);
        // Clicks register at the opaque point and pass through at the transparent one.
        Assert.True(mask.IsRaycastLocationValid(new Vector2(50, 0), null));
        Assert.False(mask.IsRaycastLocationValid(new Vector2(-50, 0), null));
    }

    [Fact]
    public void ClickMaskLogsAnUnreadableTexture()
    {
        // The stub's Debug.LogError writes to Console.Error, so Console.Error is swapped for a
        // StringWriter and put back in finally, even if Mask throws.
        var (log, stderr) = (new StringWriter(), Console.Error);
        Console.SetError(log);
        try { Mask(false); } finally { Console.SetError(stderr); }
        // With an unreadable texture, the error must end up in the log rather than be thrown, or
        // Mask would fail the test before this check.
        Assert.Contains("readbale Texture2D", log.ToString());
    }
}
