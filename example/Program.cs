// Does Unity's part: builds the scene "game" and plays it from typed commands.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Load();
        // The for-iterator calls Show after every command, so each command, even an unknown one,
        // advances at least one 0.02 s frame and reprints the screen; the loop ends when
        // Application.isPlaying turns false or ReadLine returns null at end of input.
        for (string line; Application.isPlaying && (line = Console.ReadLine()) != null; Show())
        {
            // Looked up again for every command rather than cached, since the active UIManager can
            // change between commands (the tests fetch it again after a replay); [0] throws if
            // none is active.
            var ui = Engine.Active<UIManager>()[0];
            // RemoveEmptyEntries keeps repeated spaces from producing empty tokens; a blank line
            // gives an empty array and falls to the default help text.
            switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                case ["start"]: ui.StartClick(); break;
                case ["replay"]: ui.ReplayClick(); break;
                case ["exit"]: ui.ExitClick(); break;
                case ["mouse", var x, var y]:
                    // float.Parse throws on text that is not a number, which ends the program.
                    Input.mousePosition = new Vector3(float.Parse(x), float.Parse(y), 0);
                    // The button stays held across later commands until "release" clears it.
                    Input.leftButton = true;
                    break;
                case ["release"]: Input.leftButton = false; break;
                case ["wait", var s]: Wait(float.Parse(s)); break;
                default: Console.WriteLine("Commands: start, replay, exit, mouse X Y, release, wait SECONDS"); break;
            }
        }
    }

    public static void Load()
    {
        // The builder must be registered first: LoadScene destroys every object and then invokes
        // scenes[name], which throws for an unknown name.
        SceneManager.scenes["game"] = BuildGame;
        SceneManager.LoadScene("game");
        Show();
    }

    public static void Wait(float seconds)
    {
        // The time is turned into whole 0.02 s steps: 1 s gives 50 steps, 0.03 s rounds 1.5 to 2,
        // and 0.01 s rounds 0.5 to 0 steps, so nothing happens; a negative time also takes no
        // steps.
        for (var i = MathF.Round(seconds / 0.02f); i > 0; i--)
            Engine.Step(0.02f);
    }

    static void Show()
    {
        // One frame runs before printing, so scripts added by the scene have had Start and one
        // Update.
        Wait(0.02f);
        Console.WriteLine("--- screen");
        foreach (var text in Engine.Active<Text>())
            Console.WriteLine(text.text);
        foreach (var s in Engine.Active<SpriteRenderer>())
            Console.WriteLine($"{s.gameObject.name} {s.sprite.name} ({s.transform.position.x:0.0}, {s.transform.position.y:0.0}){(s.flipX ? " flipX" : "")}");
    }

    static void BuildGame()
    {
        var camera = New("Main Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        var pigeon = New("Pigeon");
        // An inactive object is skipped by Engine.Active, so this pigeon gets no Start, Update,
        // physics or collisions; Instantiate copies it and activates the copy.
        pigeon.SetActive(false);
        var pigoen = pigeon.AddComponent<Pigoen>();
        pigoen.vitesse = 2;
        pigoen.frequenceDeLancerDOeufParSeconde = 1;
        pigoen.tacosArray = new[] { Falling("Tacos"), Falling("Poop") };
        // A gravity scale of 0 cancels the engine's downward acceleration for the pigeon.
        pigeon.AddComponent<Rigidbody2D>().gravityScale = 0;
        pigeon.AddComponent<Animator>();
        pigeon.AddComponent<AutoDestroyAfter>().Duration = 26;
        // The "Body" child carries the pigeon's sprite; the tests read its flipX through
        // GetChild(0).
        New("Body", 0, pigeon, "Pigeon");
        // SpawnZone sits 0.5 below the pigeon and follows it, because a child's world position is
        // its local offset plus its parent's position.
        pigoen.SpawnZone = New("SpawnZone", -0.5f, pigeon);

        var gameManager = New("GameManager").AddComponent<GameManager>();
        var ui = New("UIManager").AddComponent<UIManager>();
        gameManager.uiManager = ui;
        gameManager.pigeon = pigeon;
        gameManager.dureeDeJeu = 30;
        gameManager.frequenceDApparitionDesPigeonParSeconde = 0.5f;
        ui.gameManager = gameManager;
        ui.menuPrincipal = New("MenuPrincipal");
        Text(ui.menuPrincipal, "POOP");
        Text(ui.menuPrincipal, "Start / Exit");
        ui.gamePoints = New("GamePoints");
        ui.scoreText = Text(ui.gamePoints);
        ui.comboText = Text(ui.gamePoints);
        ui.chronoText = Text(ui.gamePoints);
        ui.menuDeFin = New("MenuDeFin");
        ui.scoreFinalText = Text(ui.menuDeFin);
        Text(ui.menuDeFin, "Replay / Exit");

        // At y = -4 with a radius-1 collider, the character meets falling objects placed at y =
        // -4, whose radius is 0.5.
        var personage = New("Personege", -4, null, "Idle");
        personage.AddComponent<Personege>();
        personage.AddComponent<Collider2D>().radius = 1;
        var input = New("Input").AddComponent<inputManager>();
        input.personage = personage;
        input.MainCamera = camera;
        input.SpriteRenderer = personage.GetComponent<SpriteRenderer>();
        // SpriteIdle is the same Sprite object the renderer starts with, so the idle sprite is
        // reported by the name "Idle".
        input.SpriteIdle = input.SpriteRenderer.sprite;
        input.SpriteLeft = new Sprite { name = "Left" };
        input.SpriteRight = new Sprite { name = "Right" };
        input.sensitiveForSprite = 0.5f;
        input.MoveSpeed = 0.5f;
        input.go = New("Cursor");
    }

    static GameObject New(string name, float y = 0, GameObject parent = null, string sprite = null)
    {
        var g = new GameObject(name);
        // The parent is set before the position, so y is a world position; the setter stores it
        // minus the parent's position.
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector3(0, y, 0);
        if (sprite != null)
            g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        return g;
    }

    /// <summary>
    /// Makes an inactive template, tagged and with a sprite named after itself, that falls under
    /// full gravity with a 0.5 radius collider and an AutoDestroyAfter of 3.
    /// </summary>
    static GameObject Falling(string name)
    {
        var g = New(name, 0, null, name);
        g.SetActive(false);
        g.tag = name;
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Collider2D>();
        g.AddComponent<AutoDestroyAfter>().Duration = 3;
        return g;
    }

    static Text Text(GameObject panel, string text = "")
    {
        // Each text is a child of its panel, so it is active, and printed by Show, only while the
        // panel is.
        var t = New("Text", 0, panel).AddComponent<Text>();
        t.text = text;
        return t;
    }
}
