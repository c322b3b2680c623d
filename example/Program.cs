// The start: plays the engine's part for every script of the game through the engine stand-in, and
// prints what each produced. Each key=value argument is a saved setting in PlayerPrefs.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static System.Console;

// Each argument is split at its first '=' only, so a value may itself hold '=' signs; an argument
// with no '=' gives a one-element array, and pair[1] then throws before any script runs.
foreach (var pair in args.Select(a => a.Split('=', 2)))
{
    // Values that parse as whole numbers are saved as ints and the rest as strings: Nation=1
    // becomes SetInt("Nation", 1), and PlayerName=Ana becomes SetString.
    if (int.TryParse(pair[1], out int number)) PlayerPrefs.SetInt(pair[0], number);
    else PlayerPrefs.SetString(pair[0], pair[1]);
}

// Every component gets a GameObject of its own, named after its type, and any component its type
// asks for with RequireComponent is added to that object first.
T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();
// Does the engine's part: the message reaches every component on the object, and value is passed
// only to a method that takes a parameter.
void Send(Component c, string message, object value = null) => c.gameObject.SendMessage(message, value);
// Blank placeholder art.
Sprite Art(string name) => new Sprite { name = name, texture = new Texture2D(2, 1) { name = name }, rect = new Rect(0, 0, 2, 1) };
// The card and the livery share these three flags, the livery through their textures, so both
// print the same flag name.
var flags = new[] { Art("flag0"), Art("flag1"), Art("flag2") };

var card = Add<CardUpdateSC>();
(card.cardDriverName, card.cardTeamName, card.cardGender, card.cardAge) = (Add<Text>(), Add<Text>(), Add<Text>(), Add<Text>());
(card.cardNation, card.cardNationImages) = (Add<Image>(), flags);
Send(card, "Update");
WriteLine($"Driver card: {card.cardDriverName.text} | {card.cardTeamName.text} | {card.cardGender.text} | {card.cardAge.text} | {card.cardNation.sprite.name}");

var car = Add<TextUpdateSC>();
(car.RightDoorPlayerName, car.LeftDoorPlayerName, car.BackWindowTeamName) = (Add<TextMesh>(), Add<TextMesh>(), Add<TextMesh>());
(car.RightBumperFlag, car.LeftBumperFlag, car.NationImages) = (Add<MeshRenderer>(), Add<MeshRenderer>(), flags.Select(f => f.texture).ToArray());
Send(car, "Update");
WriteLine($"Livery: doors {car.RightDoorPlayerName.text}/{car.LeftDoorPlayerName.text}, back window {car.BackWindowTeamName.text}, bumpers {car.RightBumperFlag.material.mainTexture.name}/{car.LeftBumperFlag.material.mainTexture.name}");

var season = Add<SeasonFinished>();
(season.PlayerFlag, season.PlayerNameText, season.PlayerPointText) = (Add<Image>(), Add<Text>(), Add<Text>());
(season.TeamLogo, season.TeamNameText, season.TeamPointText) = (Add<Image>(), Add<Text>(), Add<Text>());
season.PlayerFlags.AddRange(flags);
season.TeamLogos.AddRange(new[] { Art("sponsor1"), Art("sponsor2"), Art("sponsor3"), Art("sponsor4") });
// Start goes before Update, in the engine's order; the ?. in the print below keeps it going if no
// team logo sprite has been set.
Send(season, "Start");
Send(season, "Update");
WriteLine($"Season: {season.PlayerNameText.text} ({season.PlayerFlag.sprite.name}) {season.PlayerPointText.text}; {season.TeamNameText.text} ({season.TeamLogo.sprite?.name}) {season.TeamPointText.text}");

var offRoad = Add<OffRoad>();
var player = Add<Collider>();
// Tagged Player so that the off-road trigger reacts to it; the tests show that a collider left
// Untagged is ignored.
player.gameObject.tag = "Player";
Write("Off-road:");
// The same collider goes with every message, and the saved OFFROAD value is printed after each
// one, so its change on entering and leaving can be followed.
foreach (var message in new[] { "Start", "OnTriggerEnter", "OnTriggerExit" })
{
    Send(offRoad, message, player);
    Write($" {message} {PlayerPrefs.GetInt("OFFROAD")};");
}
WriteLine();

var container = Add<CheckpointContainer>();
// The first checkpoint keeps its default type; both become children of the container, and the
// container's own transform is listed ahead of them.
Add<Checkpoint>().transform.SetParent(container.transform);
var timed = Add<Checkpoint>();
timed.checkpointType = Checkpoint.CheckpointType.TimeCheckpoint;
timed.transform.SetParent(container.transform);
Send(container, "Update");
WriteLine($"Checkpoints: {string.Join(", ", container.checkpoints.Select(t => t.name))}");

var animator = Add<Animator>();
// Shares the Animator's object; the Steer value printed below is read from that Animator.
var steering = animator.gameObject.AddComponent<DriverControllerScript>();
Send(steering, "Start");
Write("Steering:");
foreach (var horizontal in new[] { -1f, 1f })
{
    // Axis values are set by hand for each frame; by the mapping the tests check, Steer is
    // (Horizontal + 1) / 2, so -1 prints 0 and 1 prints 1.
    Input.axes["Horizontal"] = horizontal;
    Send(steering, "Update");
    Write($" Steer {animator.GetFloat("Steer")} with Horizontal {horizontal}");
}
WriteLine();

var wheel = Add<Rigidbody>().gameObject.AddComponent<ExampleWheelController>();
(wheel.acceleration, wheel.motionVectorRenderer) = (50, Add<MeshRenderer>());
Send(wheel, "Start");
// UpArrow stays held for the rest of the run, since nothing here clears keysHeld.
Input.keysHeld.Add(KeyCode.UpArrow);
for (int i = 0; i < 10; i++) Send(wheel, "Update");
WriteLine($"Wheel: _MotionAmount {wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount"))} after 10 frames with UpArrow held");

Send(Add<EventSystemChecker>(), "Awake");
var eventSystem = Object.FindObjectOfType<EventSystem>();
WriteLine($"UI input guard: made {eventSystem.name}, input module forced active {eventSystem.GetComponent<StandaloneInputModule>().forceModuleActive}");

var menu = Add<Menu_RaceTypeSelection>();
var menuScript = menu.GetComponent<MenuScript>();
(menuScript.menuState, menuScript.buttonSFX) = (MenuScript.MenuState.TrackSelection, Add<AudioSource>());
(menu.raceTypeField, menu.lapField, menu.opponentField) = (Add<InputField>(), Add<InputField>(), Add<InputField>());
Send(menu, "Start");
menu.NextRaceType();
menu.NextRaceType();
menu.AddLap();
menu.MinusOpponent();
Send(menu, "Update");
WriteLine($"Race setup after Next, Next, +lap, -opponent: {menu.raceTypeField.text}, {menu.lapField.text} laps, {menu.opponentField.text} opponents; button sound played {menuScript.buttonSFX.isPlaying}");

// Transparent on the left, opaque on the right, shown 200x100 around the origin.
var mask = Add<AlphaButtonClickMask>();
var image = mask.GetComponent<Image>();
image.sprite = Art("button");
image.sprite.texture.SetPixel(1, 0, new Color(1, 1, 1, 1));
image.rectTransform.rect = new Rect(-100, -50, 200, 100);
Send(mask, "Start");
WriteLine($"Click mask: valid at transparent point {mask.IsRaycastLocationValid(new Vector2(-50, 0), null)}, at opaque point {mask.IsRaycastLocationValid(new Vector2(50, 0), null)}");
