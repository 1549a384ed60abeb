// Does the engine host's part: builds what each scene holds, runs the stand-in engine's frames
// and feeds it typed input, a line at a time (see README).
using System;
using System.Globalization;
using System.Linq;
using LitJson;
using UnityEngine;

// Start resets the shared engine state and runs frames until the menu has settled. The loop then
// handles one typed line per pass. It stops at end of input or once a script has called
// Application.Quit.
Host.Start();
string line;
while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
    Host.Do(line);

public static class Host
{
    /// <summary>
    /// This is the grid step between balls. With the collider radius of 0.08 set below, two
    /// side-by-side neighbours are 0.15 apart, which is less than the 0.16 reach, so they already
    /// touch. Diagonal neighbours are about 0.21 apart and do not touch.
    /// </summary>
    public const float Spacing = 0.15f;

    public static void Start()
    {
        // Quit is cleared here so that Start can be called again after a quit, and the input loop
        // and Run go on working.
        PlayerLoop.quit = false;
        PlayerLoop.levels = new[] { "menu", "level1" };
        PlayerLoop.build = Build;
        Application.LoadLevel("menu");
        Run();
    }

    /// <summary>Runs frames until the scene has started and its coroutines are done.</summary>
    static void Run()
    {
        // The do-while always runs at least one frame. A level queued by LoadLevel is only built
        // at the end of a frame, so this first frame is needed even when nothing yet reports busy.
        do PlayerLoop.Frame(); while (PlayerLoop.busy && !PlayerLoop.quit);
    }

    public static void Do(string line)
    {
        // Splitting into at most two parts keeps the command apart from its argument. For example,
        // "tap 0.15 0" gives "tap" and "0.15 0".
        string[] word = line.Trim().Split(' ', 2);
        if (word[0] == "tap")
        {
            // The invariant culture makes "0.15" parse with a dot whatever the machine's locale
            // is. The first two numbers become the screen x and y.
            float[] p = word[1].Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            // Frame clears the touches and the key-down state at the end of each frame, so this
            // tap and an escape press are each seen by the scripts for just one frame.
            Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
            Input.mousePosition = new Vector3(p[0], p[1], 0);
        }
        else if (word[0] == "escape")
            Input.held = Input.down = KeyCode.Escape;
        else if (word[0] == "json")
        {
            try
            {
                // A json line only converts and prints its argument. It returns before Run, so no
                // frame passes.
                object reply = MyJson.Convert(word[1]);
                if (reply is ErrorObject error)
                    foreach (ErrorProperty p in error.Property) Console.WriteLine(p.Key + ": " + p.Value.ToJson());
                else
                    Console.WriteLine(reply is JsonData data ? data.ToJson() : "null");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return;
        }
        else
            foreach (var script in PlayerLoop.scripts.ToList())
                script.GetType().GetMethod(word[0])?.Invoke(script, null);
        // Every other command, including a script method name invoked on each script present, is
        // followed by frames until the game is idle. A copied list is used there because such a
        // method may add to or clear the scene.
        Run();
        // The held key is cleared only after Run, so GetKey sees Escape on every frame of that
        // run.
        Input.held = null;
    }

    public static void Build(string level)
    {
        // The menu level holds only the MenuScript object. Every other level name builds the ball
        // scene below.
        if (level == "menu")
        {
            new GameObject("Menu").AddComponent<MenuScript>();
            return;
        }
        var container = new GameObject("Container");
        var particle = new GameObject("particle");
        particle.AddComponent<ParticleAnimator>();
        // Index i goes to column i % 3 and row i / 3. So 0–2 are the red bottom row at y 0, and
        // 3–5 sit at y 0.15 with green in the middle at (0.15, 0.15). The colours set below follow
        // the same indices.
        var layout = new[] { "red", "red", "red", "blue", "green", "blue" };
        for (int i = 0; i < layout.Length; i++)
        {
            var ball = new GameObject(layout[i] + " " + i) { tag = layout[i] };
            ball.transform.position = new Vector3(i % 3 * Spacing, i / 3 * Spacing, 0);
            ball.transform.parent = container.transform;
            ball.AddComponent<Renderer>().material = new Material
            {
                color = new Color { r = i < 3 ? 1 : 0, g = i == 4 ? 1 : 0, b = i == 3 || i == 5 ? 1 : 0, a = 1 }
            };
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>().radius = 0.08f;
            ball.AddComponent<AudioSource>();
            ball.AddComponent<ballsound>().collisionSound = new AudioClip { name = "clink", length = 0.5f };
            var chain = ball.AddComponent<chack>();
            chain.particle = particle;
            chain.enabled = false;
        }

        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -5);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var click = camera.AddComponent<clickdetecting>();
        click.crackSound = new AudioClip { name = "crack", length = 0.5f };
        click.scoreParticle = new GameObject("scoreParticle");
        click.scoreParticle.AddComponent<Renderer>();
        // Each public Material field of clickdetecting gets its own material, named after the
        // field.
        foreach (var field in typeof(clickdetecting).GetFields().Where(f => f.FieldType == typeof(Material)))
            field.SetValue(click, new Material { name = field.Name });
        click.scoreText = new GameObject("scoreText").AddComponent<UILabel>();
        click.scoreText.text = "0";

        var game = new GameObject("Game").AddComponent<MainGame>();
        game.btnMusic = new GameObject("btnMusic");
        game.btnMusic_off = new GameObject("btnMusic_off");
        game.btnMusic_off.SetActive(false);
        game.helpPanel = new GameObject("helpPanel");
        game.helpPanel.SetActive(false);
        game.container = container;
    }
}
