/*
 * Plays text commands through Program.Run on a freshly built scene and checks the returned state
 * line, or reads components straight from the scene's objects. Each command advances the engine by
 * whole frames of 0.02 seconds, so the expected numbers follow from frame counts.
 */
using UnityEngine;
using Xunit;

// Each test plays the program's own commands on the scene that example/ builds.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so every test gets its own Build.
    /// </summary>
    Scene scene = Program.Build();

    string Run(string command) => Program.Run(scene, command);

    [Fact]
    public void Walk()
    {
        Assert.Matches(" x=0.\\d+ vx=4.33 legs=0.05 sprite=. steps=on", Run("right 10"));
        Assert.Contains("vx=5.00", Run("right 50"));
        Assert.Matches("vx=4.91 legs=0.40 sprite=. steps=off", Run("wait 2"));
        Assert.Matches(" x=-.+ vx=-5.00", Run("left 200"));
    }

    [Fact]
    public void Talk()
    {
        var follow = scene.camera.GetComponent<CameraFollow>();
        var lines = scene.npc.GetComponent<Interact>().dialogues;
        // Zero-sized and at the origin, this untagged trigger overlaps the player at the start, so
        // the first interact shows that touching a trigger other than the npc's opens no dialogue.
        new GameObject("Zone").AddComponent<Collider2D>().isTrigger = true;
        Assert.EndsWith("marker=off box=off text=\"\"", Run("interact"));
        // Ninety frames of walking bring the player into the npc trigger, whose x range is 7.5 to
        // 12.5.
        Run("right 90");
        Assert.EndsWith($"marker=on box=on text=\"{lines[0]}\"", Run("interact"));
        Assert.Equal((5f, 0f), (follow.zoom, follow.offset));
        Assert.EndsWith($"box=on text=\"{lines[1]}\"", Run("interact"));
        for (var i = 0; i < 2; i++)
            Assert.EndsWith("box=off text=\"\"", Run("interact"));
        Assert.EndsWith("marker=off box=off text=\"\"", Run("left 60"));
        Assert.Equal((10f, 3f), (follow.zoom, follow.offset));
        Run("right 60");
        Assert.EndsWith($"text=\"{lines[0]}\"", Run("interact"));
    }

    [Fact]
    public void Follow()
    {
        var camera = Camera.main;
        Run("right 60");
        Assert.InRange(camera.transform.position.x, 1, scene.player.transform.position.x - 1);
        Run("wait 300");
        Assert.Equal(scene.player.transform.position.x, camera.transform.position.x, .1);
        Run("interact");
        // previous starts at 10, the size Build gives the camera, so each single frame must leave
        // the size no larger than before and never below 5.
        for (float i = 0, previous = 10; i < 150; i++, previous = camera.orthographicSize)
        {
            Run("wait 1");
            Assert.InRange(camera.orthographicSize, 5, previous);
        }
        // wait 0 runs no frame and only reports the state.
        Assert.Contains("size=5.00", Run("wait 0"));
    }

    [Fact]
    public void Sun()
    {
        Run("right 100");
        Assert.Equal(8, scene.sun.transform.position.x - scene.camera.transform.position.x, 4);
    }

    [Fact]
    public void Shoot()
    {
        Assert.Matches("hand=-0.6\\d bullets=1 bullet=5.00", Run("fire 20"));
        var bullet = Engine.objects.Find(o => o.name == "Projectile");
        Assert.Equal((-.95f, -90f), (bullet.transform.position.y, bullet.transform.eulerAngles.z));
        Assert.True(scene.player.transform.GetChild(0).GetComponent<AudioSource>().played);
        Assert.Contains("hand=-0.95", Run("wait 50"));
        // fire 1 plays two frames; the counts that follow pin the frame at whose end the engine
        // removes a bullet, once the time reaches its destroy time.
        Assert.Contains("bullets=2", Run("fire 1"));
        Assert.Contains("bullets=2", Run("wait 76"));
        Assert.Contains("bullets=1", Run("wait 2"));
    }

    [Fact]
    public void Spin()
    {
        Assert.Contains("spin=18.00", Run("wait 50"));
    }

    [Fact]
    public void Sprites()
    {
        Assert.Contains("sprite=0", Run("wait 19"));
        Assert.Contains("sprite=1", Run("wait 2"));
        Assert.Contains("sprite=0", Run("wait 20"));
    }
}
