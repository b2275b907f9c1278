using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the scene, sets the scripts' public fields as the Inspector would,
/// turns standard input into held keys and prints what the screen would show after each line.
/// </summary>
public static class Game
{
    /// <summary>
    /// Each AddComponent on a scene object calls that behaviour's Awake at once, while Start waits
    /// for the first Scene.RunFrame; the tests call this before each test.
    /// </summary>
    public static void BuildScene()
    {
        Scene.Clear();
        var player = Place("tempChar", 0, 0);
        player.AddComponent<Movement>();
        player.AddComponent<Animator>();
        // With radius 1 on the player and on each body, two of them touch once their centres are
        // less than 2 apart.
        player.AddComponent<SphereCollider>().radius = 1;

        Place("Camera", 0, -15, 5).AddComponent<CameraControl>();
        Label("Startscreen", "Press any key").gameObject.AddComponent<Startscreen>();

        var citizen = Body("Citizen", 3, 3).AddComponent<Wave>();
        citizen.SocialValue = 5;
        citizen.valueText = ValueLabel(citizen, 5);
        var snob = Body("Snob", -30, 0).AddComponent<Wave>();
        snob.SocialValue = 40;
        snob.valueText = ValueLabel(snob, 40);

        var bouncer = Place("Bouncer", 0, 15);
        bouncer.AddComponent<SphereCollider>().radius = 1;
        bouncer.AddComponent<Bouncer>().bouncerText = Label("BouncerText", "");

        var music = Trigger("MusicZone", 0, 25, 3).AddComponent<MusicSwap>();
        music.mainsong = new GameObject("mainsong").AddComponent<AudioSource>();
        music.remix = new GameObject("remix").AddComponent<AudioSource>();

        var mayor = Body("Mayor", 0, 35).AddComponent<Mayor>();
        mayor.SocialValue = 10;
        mayor.valueText = ValueLabel(mayor, 10);
        // With inScene false the win screen stays out of Scene.objects: Find cannot see it and it
        // gets no Awake or Update, while a copy made by Object.Instantiate, named
        // "Winscreen(Clone)", joins the scene.
        var winscreen = new GameObject("Winscreen", inScene: false);
        winscreen.AddComponent<Text>().text = "You win";
        mayor.Winscreen = winscreen;

        // The wall has no behaviour; being a trigger, any body whose sphere comes within 6 of it
        // (5 plus 1) gets OnTriggerEnter with the wall's collider.
        Trigger("invisiblewall", 0, -40, 5);

        // Made last, so that the manager clamps the points of this frame's waves before the label shows them.
        new GameObject("GameManager").AddComponent<GameManager>();
        var score = Label("Score", "0");
        score.gameObject.AddComponent<DisplayScore>().scoreText = score;
    }

    static GameObject Place(string name, float x, float z, float y = 0)
    {
        var placed = new GameObject(name);
        placed.transform.position = new Vector3(x, y, z);
        return placed;
    }

    static GameObject Body(string name, float x, float z)
    {
        var body = Place(name, x, z);
        body.AddComponent<Animator>();
        body.AddComponent<SphereCollider>().radius = 1;
        return body;
    }

    static GameObject Trigger(string name, float x, float z, float radius)
    {
        var trigger = Place(name, x, z);
        var collider = trigger.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = true;
        return trigger;
    }

    static Text Label(string name, string text)
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>The label "NAMEValue" 3 above a townsperson, showing its social value.</summary>
    static Text ValueLabel(Component owner, int socialValue)
    {
        var label = Label(owner.gameObject.name + "Value", socialValue.ToString());
        label.transform.position = owner.transform.position + Vector3.up * 3;
        label.gameObject.AddComponent<Faceplayer>();
        return label;
    }

    /// <summary>Each input line holds the keys for one frame, or for N frames with a trailing *N.</summary>
    static void Main()
    {
        BuildScene();
        int frame = 0;
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // "UpArrow LeftArrow*10" gives two keys held for ten frames; a line with two or more
            // stars, or a count that is not an integer, is skipped with a message.
            var parts = line.Split('*');
            var words = parts[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Key words must match KeyCode names exactly, case included, so "w" is refused; an
            // empty line has no words and runs one frame with no key held.
            var unknown = words.FirstOrDefault(w => !Enum.GetNames<KeyCode>().Contains(w));
            int frames = 1;
            if (unknown != null || parts.Length > 2 || parts.Length == 2 && !int.TryParse(parts[1], out frames))
            {
                Console.WriteLine($"no such key or count: {unknown ?? line}; line skipped");
                continue;
            }
            var keys = words.Select(Enum.Parse<KeyCode>).ToArray();
            // The same keys are held on every frame of a line and GetKeyDown compares with the
            // frame before, so Space*3 presses once, and so do two Space lines in a row unless an
            // empty line comes between.
            for (int i = 0; i < frames; i++, frame++) Scene.RunFrame(keys);

            var player = GameObject.Find("tempChar").transform;
            var texts = UnityEngine.Object.FindObjectsOfType<Text>().Select(t => $"{t.gameObject.name} \"{t.text}\" {t.color}");
            var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.gameObject.name);
            Console.WriteLine($"frame {frame}: player {player.position} facing {player.forward}, " +
                $"camera {GameObject.Find("Camera").transform.rotation.eulerAngles}; " +
                $"{string.Join("; ", texts)}; playing: {string.Join(", ", playing)}");
        }
    }
}
