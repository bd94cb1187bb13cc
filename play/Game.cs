// The start: does Unity's part for the game's scripts over the stand-in in stubs/UnityEngine. It
// builds the three scenes (0 main menu, 1 level, 2 credits) as Unity would load them, reads typed
// commands and prints what the screen would show. Art and sound are blank placeholders.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;

public static class Game
{
    const int GroundLayer = 6, InteractableLayer = 8;

    public static void Main()
    {
        Begin(0);
        Print();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            if (Do(line))
            {
                Print();
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }

    public static void Begin(int scene)
    {
        if (Engine.scenes.Count == 0)
        {
            Engine.scenes.AddRange(new Action[] { MainMenuScene, LevelScene, CreditsScene });
        }
        Engine.Begin(scene);
    }

    /// <summary>
    /// One command: a KeyCode name pressed for a frame; right N or left N, the arrow held for N
    /// frames; click X Y at a world point; resume, quitToMainMenu or quitToDesktop, the pause menu's
    /// buttons; wait S seconds. False when it is not one.
    /// </summary>
    public static bool Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "right":
                case "left":
                    Hold(words[0] == "right" ? KeyCode.RightArrow : KeyCode.LeftArrow, (int)Number(1));
                    return true;
                case "click":
                    var point = new Vector3(Number(1), Number(2), 0);
                    if (Camera.main)
                    {
                        Input.mousePosition = Camera.main.WorldToScreenPoint(point);
                    }
                    Hold(KeyCode.Mouse0, 1);
                    return true;
                case "wait":
                    Hold(KeyCode.None, (int)Math.Round(Number(1) / Time.deltaTime));
                    return true;
                case "resume":
                case "quitToMainMenu":
                case "quitToDesktop":
                    var menu = UnityEngine.Object.FindObjectOfType<PauseMenu>();
                    if (menu == null)
                    {
                        Console.WriteLine("the pause menu is not on screen");
                        return true;
                    }
                    typeof(PauseMenu).GetMethod(words[0]).Invoke(menu, null);
                    Hold(KeyCode.None, 1);
                    return true;
            }
        }
        catch (FormatException)
        {
            return false;
        }
        catch (IndexOutOfRangeException)
        {
            return false;
        }
        if (words.Length != 1 || !Enum.TryParse(words[0], out KeyCode key) || !Enum.IsDefined(key) || key == KeyCode.None)
        {
            return false;
        }
        Hold(key, 1);
        return true;
    }

    static void Hold(KeyCode key, int frames)
    {
        if (key != KeyCode.None)
        {
            Input.held.Add(key);
        }
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame();
        }
        Input.Release(key);
    }

    static void Print()
    {
        Console.WriteLine(FormattableString.Invariant($"== scene {Engine.scene}, {Time.time:0.00} s"));
        foreach (var g in Engine.Active())
        {
            var line = "  " + g.name + " " + (Vector2)g.transform.position;
            if (g.transform.rotation.eulerAngles.z != 0)
            {
                line += FormattableString.Invariant($" turned {g.transform.rotation.eulerAngles.z:0.#}");
            }
            foreach (var component in g.GetComponents<Component>())
            {
                line += component switch
                {
                    Text t => FormattableString.Invariant($" text \"{t.text}\" alpha {t.color.a:0.##}"),
                    Image i => i.enabled ? FormattableString.Invariant($" image{(i.sprite ? " " + i.sprite.name : "")} alpha {i.color.a:0.##}") : " image off",
                    Light2D l => l.enabled ? " light on" : " light off",
                    SpriteRenderer r => r.enabled ? "" : " sprite hidden",
                    AudioSource a => a.played.Count > 0 ? " played " + string.Join(", ", a.played) : "",
                    Animator a => string.Concat(a.parameters.Select(p => FormattableString.Invariant($" {p.Key}={(p.Value is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : p.Value)}"))),
                    _ => "",
                };
            }
            Console.WriteLine(line);
        }
    }

    static void MainMenuScene()
    {
        Add<MainMenu>(Obj("MainMenu", 0, 0), "fade2black", Fade(null));
        var title = Obj("Title", 0, 2);
        Add<FadeIn>(title, "text2fade", Add<Text>(title, "text", "Press any key"), "isText", true, "delayDuration", 0.5f, "fadeSpeed", 1f);
    }

    static void CreditsScene()
    {
        var credits = Obj("Credits", 0, 0);
        Add<Credits>(credits);
        Add<Text>(credits, "text", "Credits");
    }

    /// <summary>
    /// The player starts at x 0 on the ground (top at y 0). Left: the five parts, then the
    /// breaking bridge over a pit with a death area, walled on its far side. Right: the memory chip, the two robots, a
    /// checkpoint, the tutorial hint, the crusher, the trampoline and the gate.
    /// </summary>
    static void LevelScene()
    {
        var groundMask = new LayerMask { value = 1 << GroundLayer };
        var interactableMask = new LayerMask { value = 1 << InteractableLayer };

        var pause = Obj("PauseMenu", 0, 0, null, false);
        Add<PauseMenu>(pause, "fade2black", Fade(pause));

        var player = Obj("Player", 0, 0.5f);
        player.tag = "Player";
        var body = player.AddComponent<Rigidbody2D>();
        Box(player, 1, 1);
        var visuals = new[] { "Core", "BodyVisual", "LeftArmVisual", "RightArmVisual", "LeftLegVisual", "RightLegVisual" }
            .Select(name => Obj(name, 0, 0.5f, player)).ToArray();
        var detachPoints = new[] { Obj("BodyDetach", 0, 1.75f, player), Obj("LeftArmDetach", -1.25f, 1.25f, player),
            Obj("RightArmDetach", 1.25f, 1.25f, player), Obj("LeftLegDetach", -1.25f, 0.25f, player),
            Obj("RightLegDetach", 1.25f, 0.25f, player) }.Select(g => g.transform).ToArray();
        var controller = Add<PlayerController>(player, "movementSpeed", 20f, "jumpHeight", 8f, "rayDistance", 0.1f,
            "mask", groundMask, "rayMask", interactableMask, "footpoint", Obj("Footpoint", 0, 0, player).transform,
            "bodyparts", visuals, "detachTransforms", detachPoints, "bodypartsAnimator", player.AddComponent<Animator>(),
            "legColliders", Obj("LegColliders", 0, 0.25f, player, false), "pauseMenu", pause,
            "checkpoint", Obj("Spawn", 0, 0.5f).transform);
        Add<KeyboardControls>(player, "Actor", controller);
        Add<trampoline>(player, "rb", body, "jumpForce", 12f, "pc", controller);

        var cam = Obj("Main Camera", 0, 0);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        Add<camera>(cam, "player", player.transform);

        Solid("Ground", 11, -0.5f, 38, 1);
        Solid("Trampoline", 31, -0.5f, 2, 1).tag = "Trampoline";
        Solid("Ground", 39, -0.5f, 14, 1);
        Solid("Wall", -13.5f, 0, 1, 14);
        Solid("Wall", 46.5f, 0, 1, 14);

        var parts = new[] { "Body", "LeftArm", "RightArm", "LeftLeg", "RightLeg" };
        for (int id = 0; id < parts.Length; id++)
        {
            float x = -1.5f - id;
            var part = Obj(parts[id], x, 0.25f);
            part.layer = InteractableLayer;
            part.AddComponent<Rigidbody2D>();
            Box(part, 0.5f, 0.5f);
            var range = Obj(parts[id] + "Range", x, 0.5f, part);
            Box(range, 5, 2, true);
            Add<BodypartRange>(range, "bodypart", Add<Bodypart>(part, "ID", id), "interactIndicator", Obj(parts[id] + "Prompt", x, 1.5f, range, false));
        }

        var bridge = Solid("Bridge", -10, -0.25f, 4, 0.5f);
        Add<Rigidbody2D>(bridge, "simulated", false);
        Box(bridge, 4, 1.5f, true, 1);
        bridge.AddComponent<BridgeBreaking>();
        Solid("PitFloor", -10, -6.5f, 6, 1);
        var death = Obj("DeathArea", -10, -3);
        Box(death, 6, 4, true);
        death.AddComponent<deathArea>();

        var bubble = Obj("MemoryBubble", 0, 0);
        bubble.AddComponent<Mask>();
        Add<Image>(bubble, "enabled", false);
        Add<Image>(Obj("MemoryFrame", 0, 0, bubble), "enabled", false);
        foreach (var name in new[] { "MemoryTitle", "MemoryDescription", "MemoryExit" })
        {
            Add<Text>(Obj(name, 0, 0, bubble));
        }
        var chip = Obj("MemoryChip", 9, 0.5f);
        chip.layer = InteractableLayer;
        Box(chip, 0.5f, 0.5f, true);
        chip.AddComponent<SpriteRenderer>();
        var memoryChip = Add<MemoryChip>(chip, "memoryID", 0, "memoryName", "Memory 1", "memoryDescription", "A memory chip.",
            "memoryImage", new Sprite { name = "MemoryImage" });
        var chipRange = Obj("MemoryChipRange", 9, 0.5f, chip);
        Box(chipRange, 5, 2, true);
        Add<MemoryChipRange>(chipRange, "memoryChip", memoryChip, "interactIndicator", Obj("MemoryChipPrompt", 9, 1.5f, chipRange, false));

        Robot<GiveMemory>("Robot", 13);
        Robot<GiveMemoryBackRobot1>("Robot1", 16);

        var checkpoint = Obj("Checkpoint", 19, 1.5f);
        Box(checkpoint, 1, 3, true);
        checkpoint.AddComponent<Checkpoint>();

        var hintText = Obj("TutorialText", 22, 3);
        var hint = Obj("TutorialHint", 22, 3, hintText);
        Add<FadeOpacity>(hint, "text2fade", Add<Text>(hint, "text", "Tutorial hint"), "isText", true, "delayDuration", 1f, "fadeSpeed", 1f, "enabled", false);
        var tutorial = Obj("Tutorial", 22, 1.5f);
        Box(tutorial, 2, 3, true);
        Add<Tutorial>(tutorial, "text", hintText);

        var crusher = Obj("Crusher", 27, 5, Obj("CrusherMount", 27, 6));
        Box(crusher, 1.5f, 1, true);
        Add<Crusher>(crusher, "speed", 0.25f, "offsetY", 1f, "crusherLength", 4.5f);

        var endLight = Obj("EndLight", 36, 4, null, false);
        endLight.AddComponent<Light2D>();
        var gate = Obj("Gate", 36, 1.5f);
        Box(gate, 1, 10, true);
        Add<Gate>(gate, "offsetY", 3f, "endlight", endLight);

        Add<RotatingGear>(Obj("Gear", 12, 4), "Speed", 90f, "ClockwiseRotating", true);
        var lamp = Obj("Lamp", 18, 4);
        lamp.AddComponent<Light2D>();
        Add<FlickeringLight>(lamp, "minWaiTime", 0.1f, "maxWaiTime", 0.5f);
        var background = Obj("Background", 0, 5);
        Add<SpriteRenderer>(background, "size", new Vector2(8, 10));
        Add<Paralax>(background, "cam", cam, "paralaxEffect", 0.5f);
        Add<MemoryFollow>(Obj("MemoryOrb", 0, 2), "player", player.transform, "offset", new Vector3(0, 1.5f, 0));
    }

    static GameObject Fade(GameObject parent)
    {
        var fade = Obj("Fade", 0, 0, parent, false);
        Add<FadeIn>(fade, "image2fade", Add<Image>(fade, "color", new Color(0, 0, 0, 1)), "isImage", true, "fadeSpeed", 1f);
        return fade;
    }

    static void Robot<T>(string name, float x) where T : GiveMemory, new()
    {
        var robot = Obj(name, x, 1);
        robot.layer = InteractableLayer;
        Box(robot, 2, 2, true);
        robot.AddComponent<AudioSource>();
        Add<T>(robot, "memoryID", 0, "sfx", new AudioClip { name = name + "Sound" }, "interactivityIcon", Obj(name + "Icon", x, 2.5f, robot, false));
    }

    static GameObject Solid(string name, float x, float y, float width, float height)
    {
        var solid = Obj(name, x, y);
        solid.layer = GroundLayer;
        Box(solid, width, height);
        return solid;
    }

    static GameObject Obj(string name, float x, float y, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    static void Box(GameObject g, float width, float height, bool trigger = false, float offsetY = 0)
    {
        var box = g.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.offset = new Vector2(0, offsetY);
    }

    /// <summary>
    /// Adds a component and sets its fields by name, private serialized ones too, as Unity's
    /// serializer would.
    /// </summary>
    static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        var component = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Field(typeof(T), (string)fields[i]).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);
}
