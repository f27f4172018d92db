// The start: does the Unity editor's and player's part for the scripts in src/. It builds each
// scene's objects as the scene file would hold them and plays frames from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build fills Engine.Scenes with one builder per scene. Main loads Title and feeds each input line
/// to Run, which turns the command into engine frames or script calls and then returns Show's
/// report of the loaded objects. Button fills the buttons map while a scene is built. Nothing shown
/// here removes keys from that map, so Run has to skip buttons whose objects are no longer loaded.
/// </summary>
public static class Program
{
    // Each button and the script method that its click calls.
    static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

    public static void Main()
    {
        // The invariant culture keeps the decimal point in Show's formatted numbers and in float
        // parsing whatever the machine's locale, so "wait 0.5" parses and positions print as 0.5
        // rather than 0,5.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Build has to run before Load, because Load looks the scene name up in Engine.Scenes and
        // would throw on a missing key.
        Build();
        Engine.Load("Title");
        Console.Write(Show());
        string line;
        // The loop stops at the end of input or once a script has called Application.Quit, which
        // sets Engine.Quit. Quit is tested before the read, so no line after the quitting command
        // is read.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                // Scripts reached through SendMessage are invoked by reflection, and their
                // exceptions arrive wrapped in a TargetInvocationException, so the inner message
                // is printed. Errors thrown directly, such as Enum.Parse on an unknown key, print
                // their own message.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    // The project's layers and the scenes of the build.
    public static void Build()
    {
        // Layer numbers are indexes into this array, so Player is 1 and PlayerDamege is 2. Show
        // names a layer by indexing this array, so every object's layer has to stay within 0 to 2.
        LayerMask.layers = new[] { "Default", "Player", "PlayerDamege" };
        // Each builder runs inside Engine.Load after the object list has been cleared. A new
        // GameObject adds itself to Engine.Objects, so creating it is enough to put it in the
        // scene.
        Engine.Scenes["Title"] = () =>
        {
            var title = new GameObject("TitleManager").AddComponent<TitleManager>();
            title.Black = new GameObject("Black").AddComponent<Image>();
            Button("StartButton", title.GameStartButton, true);
            Button("ExitButton", title.Exit, true);
        };
        Engine.Scenes["sousa"] = () => new GameObject("Sousa").AddComponent<Sousa>();
        Engine.Scenes["main"] = () =>
        {
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            // The camera starts 8 units right of the player at x -10, the same offset the tests
            // expect the camera to keep while following.
            camera.transform.position = new Vector3(-2, 3.6f, -10);
            var player = Body("Player", "Untagged", -10, -2.3f);
            // NameToLayer gives 1 here; a hit moves the player to PlayerDamege for a while, and
            // Run checks that layer before letting an enemy touch through.
            player.layer = LayerMask.NameToLayer("Player");
            player.AddComponent<AudioSource>();
            player.AddComponent<Rigidbody2D>();
            var controller = player.AddComponent<PlayerController>();
            controller.speed = 10;
            controller.mainCamera = camera;
            controller.audio = new AudioClip { name = "damage" };
            controller.life = new GameObject("Life").AddComponent<Life>();
            controller.life.life = new[] { new GameObject("Life1"), new GameObject("Life2"), new GameObject("Life3") };
            controller.black = new GameObject("Black").AddComponent<Image>();
            controller.clear = new GameObject("ClearText").AddComponent<Text>();
            var slider = new GameObject("Slider");
            slider.AddComponent<Slider>();
            slider.AddComponent<PlayerLocation>().player = player;
            Body("Goal", "goal", 900, -2.3f).AddComponent<Goal>();
            Body("Ground1", "Ground1", 0, -3.3f);
            Body("Ground2", "Ground2", 300, -3.3f);
            Body("Ground3", "Ground3", 600, -3.3f);
            // Body returns the GameObject, so a script can be added in the same expression; this
            // sets the red enemy's speed to 3.
            Body("RedEnemy", "Enemy", 15, -2.3f).AddComponent<RedEnemy>().speed = 3;
            Body("YellowEnemy", "Enemy", 30, 3.6f).AddComponent<YellowEnemy>();
        };
        Engine.Scenes["Clear"] = () =>
        {
            var clear = new GameObject("Clear").AddComponent<Clear>();
            // With a null click the object never enters the buttons map, so "click ClearText" is
            // refused like any other name.
            clear.text = Button("ClearText", null, false);
            clear.RetryButton = Button("RetryButton", clear.pushRetry, false);
            clear.TitleButton = Button("TitleButton", clear.pushTitle, false);
        };
        Engine.Scenes["Game over"] = () =>
        {
            var gameOver = new GameObject("GAMEOVER").AddComponent<GAMEOVER>();
            gameOver.text = Button("GameOverText", null, false);
            gameOver.RetryButton = Button("RetryButton", gameOver.pushRetry, false);
            gameOver.TitleButton = Button("TitleButton", gameOver.pushTitle, false);
        };
    }

    // A button, or with no click a text.
    static GameObject Button(string name, Action click, bool active)
    {
        var button = new GameObject(name);
        button.SetActive(active);
        if (click != null)
        {
            buttons[button] = click;
        }
        return button;
    }

    // An object that the player can meet, with a renderer and a collider.
    static GameObject Body(string name, string tag, float x, float y)
    {
        var body = new GameObject(name) { tag = tag };
        body.transform.position = new Vector2(x, y);
        body.AddComponent<Renderer>();
        body.AddComponent<BoxCollider2D>();
        return body;
    }

    // Plays one command and tells the state that it leaves.
    public static string Run(string line)
    {
        // A count of 2 keeps everything after the first space as the name, so a tag containing
        // spaces stays whole. An empty line gives a first word of "", which reaches the default
        // case and the usage text.
        var words = line.Trim().Split(' ', 2);
        var name = words.Length > 1 ? words[1] : "";
        // The player and the touch target are found before the switch. The target must have a
        // Collider2D and must not be the player, so the player can never touch itself.
        var player = Engine.Objects.FirstOrDefault(o => o.GetComponent<PlayerController>() != null);
        var other = Engine.Objects.FirstOrDefault(o => o.tag == name && o.GetComponent<Collider2D>() != null && o != player);
        // A key in the map can belong to a scene that is no longer loaded, so it must still be in
        // Engine.Objects and active. After leaving Title, for example, StartButton no longer
        // matches.
        var button = buttons.Keys.FirstOrDefault(b => b.name == name && b.activeSelf && Engine.Objects.Contains(b));
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames by rounding, so wait 0.5 / 0.02 plays 25 frames. A
                // zero or negative wait plays none but still reports the state.
                for (var i = Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / Time.deltaTime); i > 0; i--)
                {
                    Engine.Step();
                }
                break;
            case "key":
                Engine.Step(Enum.Parse<KeyCode>(name));
                break;
            case "click" when button == null:
                return "no active button " + name + " here\n";
            case "click":
                // The event system presses it in a frame, which is played.
                buttons[button]();
                // The frame played after the click lets the script's Update, coroutines and any
                // requested scene load happen before Show reports.
                Engine.Step();
                break;
            case "touch" when player == null:
                return "no player in this scene\n";
            case "touch" when other == null:
                return "nothing tagged " + name + " to touch here\n";
            case "touch" when name == "Enemy":
                // The physics matrix: enemies pass through the layer PlayerDamege.
                if (player.layer != LayerMask.NameToLayer("PlayerDamege"))
                {
                    player.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                }
                break;
            case "touch":
                // Other tags arrive as a collision carrying only the touched object, while enemies
                // come through the trigger path above with their collider.
                player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
                break;
            default:
                return "commands: wait SECONDS, key NAME, click NAME, touch TAG\n";
        }
        return Show();
    }

    static string Show()
    {
        // Hp is read from the Life type rather than from an object, so it is shown even in scenes
        // without a Life object.
        var text = new StringBuilder("scene " + Engine.Scene + ", Life.Hp " + Life.Hp + "\n");
        foreach (var o in Engine.Objects)
        {
            var p = o.transform.position;
            text.Append($"  {o.name} tag {o.tag} {(o.activeSelf ? "active" : "inactive")} at ({p.x:0.##}, {p.y:0.##}) layer {LayerMask.layers[o.layer]}");
            if (o.GetComponent<Image>() is Image image)
            {
                text.Append($" alpha {image.color.a:0.##}");
            }
            if (o.GetComponent<Renderer>() is Renderer renderer)
            {
                text.Append($" alpha {renderer.material.color.a:0.##}");
            }
            if (o.GetComponent<Slider>() is Slider slider)
            {
                text.Append($" value {slider.value:0.##}");
            }
            if (o.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
            {
                text.Append(" played " + audio.clip.name);
            }
            text.AppendLine();
        }
        return text.ToString();
    }
}
