// The host's part: builds in code the scene that Unity would load, then plays typed commands.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the four objects that Run and the tests read back after each command.
/// </summary>
public record Scene(GameObject player, GameObject camera, GameObject sun, GameObject npc);

public static class Program
{
    public static Scene Build()
    {
        // Each new GameObject adds itself to Engine.objects, so the list is emptied first;
        // otherwise a second Build, as each test makes, would leave the previous scene running
        // beside the new one.
        Engine.objects.Clear();
        var textBox = new GameObject("TextBox");
        textBox.AddComponent<Image>();
        var prefab = new GameObject("Projectile");
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<SpriteRenderer>();
        // The prefab is taken back out of the scene, so the engine neither moves nor updates it,
        // and Run's count of objects named Projectile sees only spawned copies.
        Engine.objects.Remove(prefab);

        var player = new GameObject("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>().size = new Vector2(1, 2);
        var script = player.AddComponent<Player>();
        script.acceleration = 500;
        script.vMax = 5;
        script.dialog = new GameObject("Dialog").AddComponent<Text>();
        script.textBox = textBox;
        // Run reads the player's children by index, in the order they are added here: Hand 0, Body
        // 1, the two legs 2 and 3, Footsteps 4; adding or reordering a child shifts those reads.
        var hand = Child(player, "Hand", .5f, -.95f);
        hand.AddComponent<AudioSource>();
        var spawner = hand.AddComponent<SpawnProjector>();
        spawner.projectile = prefab;
        spawner.main = hand;
        spawner.player = player;
        spawner.Spawnpoint = Child(hand, "Spawnpoint", .5f).transform;
        Child(player, "Body").AddComponent<SpriteRenderer>();
        for (var i = 0; i < 2; i++)
        {
            var leg = Child(player, "Leg");
            leg.AddComponent<SpriteRenderer>();
            leg.AddComponent<SpriteChanger>().spriteVersions = new[] { new Sprite(), new Sprite() };
        }
        Child(player, "Footsteps").AddComponent<AudioSource>().enabled = false;

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().orthographicSize = 10;
        var follow = camera.AddComponent<CameraFollow>();
        follow.player = player;
        follow.zoom = 10;
        follow.offset = 3;

        var sun = new GameObject("Soleil");
        sun.transform.position = new Vector3(8, 6, 10);
        var soleil = sun.AddComponent<Soleil>();
        soleil.player = player;
        soleil.camera = camera;
        sun.AddComponent<Rotation>().rotationRate = .05f;

        var npc = new GameObject("Npc") { tag = "npc" };
        npc.transform.position = new Vector3(10, 0, 0);
        var trigger = npc.AddComponent<Collider2D>();
        // With the player's 1 by 2 box, the engine's overlap test needs |dx| < (1 + 4) / 2 = 2.5
        // and |dy| < 2, so the player touches this trigger while its x is between 7.5 and 12.5.
        trigger.size = new Vector2(4, 2);
        trigger.isTrigger = true;
        var interact = npc.AddComponent<Interact>();
        interact.player = player;
        interact.dialogues = new[] { "Hello!", "Nice day." };
        Child(npc, "Attention").AddComponent<SpriteRenderer>();
        return new Scene(player, camera, sun, npc);
    }

    /// <summary>
    /// x and y are offsets from the parent; the child's world position is the parent's plus this
    /// offset.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    public static void Main()
    {
        var scene = Build();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(scene, line));
    }

    // Plays one command and returns the state after it; every axis and button ends released.
    public static string Run(Scene scene, string line)
    {
        var words = line.Split(' ');
        uint n = 1;
        // && binds tighter than ||, so any line other than exactly interact needs two words and a
        // non-negative whole count; interact keeps n = 1, and a count of 0 is accepted and runs no
        // frame but still reports the state.
        if (!(line == "interact" || words.Length == 2 && uint.TryParse(words[1], out n) && words[0] is "right" or "left" or "wait" or "fire"))
            return $"unknown command \"{line}\"; commands: right N, left N, wait N, interact, fire N";
        var button = words[0] == "fire" ? "Fire1" : words[0] == "interact" ? "Interact" : null;
        Input.axes["Horizontal"] = words[0] == "right" ? 1 : words[0] == "left" ? -1 : 0;
        if (button != null)
            Input.down.Add(button);
        // Engine.Frame clears the button sets after every frame, so a button is down in the first
        // frame only; fire and interact then take one extra frame for the release, e.g. fire 20
        // plays 21 frames.
        for (var i = 0; i < n; i++)
            Engine.Frame();
        Input.axes["Horizontal"] = 0;
        if (button != null)
        {
            Input.up.Add(button);
            Engine.Frame();
        }
        var player = scene.player.transform;
        var legs = player.GetChild(2).GetComponent<SpriteChanger>();
        var script = scene.player.GetComponent<Player>();
        var camera = scene.camera.transform.position;
        // Bullets are found by name among the live objects; bullet shows the x of the last one, or
        // - when there are none.
        var bullets = Engine.objects.FindAll(o => o.name == "Projectile");
        // Invariant formatting keeps the decimal point a period whatever the machine's culture,
        // which the tests' patterns rely on.
        return FormattableString.Invariant($"t={Time.time:F2} x={player.position.x:F2} vx={scene.player.GetComponent<Rigidbody2D>().velocity.x:F2} legs={legs.secondsPerVersion:F2} sprite={legs.version} steps={On(player.GetChild(4).GetComponent<AudioSource>().enabled)} camera={camera.x:F2},{camera.y:F2} size={Camera.main.orthographicSize:F2} sun={scene.sun.transform.position.x:F2} spin={scene.sun.transform.eulerAngles.z:F2} hand={player.GetChild(0).position.y - player.position.y:F2} bullets={bullets.Count} bullet={(bullets.Count == 0 ? "-" : bullets[^1].transform.position.x):F2} marker={On(scene.npc.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)} box={On(script.textBox.GetComponent<Image>().enabled)} text=\"{script.dialog.text}\"");
    }

    static string On(bool on) => on ? "on" : "off";
}
