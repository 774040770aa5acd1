// Tests of the game's jobs, played in the example's scene "game".
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    readonly GameManager game;
    UIManager ui;
    readonly Transform personage;

    public GameTests()
    {
        // xUnit makes a new instance per test, so every test reloads the scene, while static state
        // such as GameManager.score carries over.
        Program.Load();
        game = Engine.Active<GameManager>()[0];
        ui = game.uiManager;
        personage = Engine.Active<Personege>()[0].transform;
    }

    /// <summary>
    /// Screen y 300 maps to world y 0 through the stub camera; each move runs 0.2 s, or 10 frames,
    /// before the sprite name is read.
    /// </summary>
    string Mouse(float x, bool held = true)
    {
        Input.mousePosition = new Vector3(x, 300, 0);
        Input.leftButton = held;
        Program.Wait(0.2f);
        return personage.GetComponent<SpriteRenderer>().sprite.name;
    }

    GameObject Drop(int egg, float x)
    {
        // Placed at y = -4, the character's height, so at x = 0 it overlaps the character's
        // collider, while x = 100 keeps it clear.
        var g = Object.Instantiate(game.pigeon.GetComponent<Pigoen>().tacosArray[egg], new Vector3(x, -4, 0), Quaternion.identity);
        Program.Wait(0.02f);
        return g;
    }

    [Fact]
    public void StartCountdownEndReplayAndExit()
    {
        game.dureeDeJeu = 2;
        ui.StartClick();
        Program.Wait(1);
        // Set directly to check that the end menu shows the score, independent of any catches.
        GameManager.score = 12;
        GameManager.combo = 4;
        Assert.Equal((false, true, false, "Chrono: 1"), (ui.menuPrincipal.activeSelf, ui.gamePoints.activeSelf, ui.menuDeFin.activeSelf, ui.chronoText.text));
        Program.Wait(1.1f);
        Assert.Equal((true, "Score Final: 12"), (ui.menuDeFin.activeSelf, ui.scoreFinalText.text));
        ui.ReplayClick();
        Program.Wait(0.02f);
        // Fetched again because the assertions need the UIManager that is active after the replay.
        ui = Engine.Active<UIManager>()[0];
        Assert.Equal((0, 1, true, false, false), (GameManager.score, GameManager.combo, ui.menuPrincipal.activeSelf, ui.gamePoints.activeSelf, ui.menuDeFin.activeSelf));
        ui.ExitClick();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void PigeonsAppearDropAndStop()
    {
        game.dureeDeJeu = 0.5f;
        // High rates make spawning and dropping happen on nearly every frame, and the first wait
        // shows that nothing spawns before Start.
        game.frequenceDApparitionDesPigeonParSeconde = 1000;
        game.pigeon.GetComponent<Pigoen>().frequenceDeLancerDOeufParSeconde = 1000;
        Program.Wait(0.2f);
        Assert.Empty(Engine.Active<Pigoen>());
        ui.StartClick();
        Program.Wait(0.4f);
        game.frequenceDApparitionDesPigeonParSeconde = 0;
        Program.Wait(0.02f);
        var pigeons = Engine.Active<Pigoen>();
        Assert.Equal(new[] { -2, 2 }, pigeons.Select(p => p.vitesse).Distinct().Order());
        foreach (var p in pigeons)
        {
            Assert.Equal(p.vitesse > 0, p.transform.GetChild(0).GetComponent<SpriteRenderer>().flipX);
            // With vitesse 2, x must lie between -24.995 and -24; with -2, between 24 and 24.995.
            Assert.InRange(p.transform.position.x * p.vitesse, -49.99f, -48);
        }
        // The most recently created collider, a dropped object, lies within 0.1 of the last
        // pigeon's x.
        Assert.InRange(Engine.Active<Collider2D>().Last().transform.position.x - pigeons.Last().transform.position.x, -0.1f, 0.1f);
        Program.Wait(0.2f);
        Assert.All(pigeons, p => Assert.Equal((0f, false), (p.GetComponent<Rigidbody2D>().velocity.x, p.GetComponent<Animator>().enabled)));
    }

    [Fact]
    public void MouseMovesTheCharacter()
    {
        Mouse(700);
        Assert.Equal(0, personage.position.x);
        ui.StartClick();
        Assert.Equal(("Right", 0f), (Mouse(700), GameObject.Find("Cursor").transform.position.z));
        var x = personage.position.x;
        // 400 + 60x converts the character's world x back to a screen x, so the mouse over the
        // character gives Idle.
        Assert.Equal("Idle", Mouse(400 + 60 * x));
        Assert.Equal("Left", Mouse(100));
        Assert.InRange(personage.position.x, -9, x - 0.1f);
        Assert.Equal("Idle", Mouse(100, false));
    }

    [Fact]
    public void CatchingScoresAndFallingObjectsAreDestroyed()
    {
        // Before Start, a drop on the character is already gone after one frame.
        Assert.DoesNotContain(Drop(0, 0), Engine.Objects);
        ui.StartClick();
        Drop(0, 0);
        Drop(0, 0);
        Drop(1, 0);
        Program.Wait(0.02f);
        Assert.Equal(("Score: 15", "Combo: x1"), (ui.scoreText.text, ui.comboText.text));
        var tacos = Drop(0, 100);
        // Waits 0.1 s short of the 3 s lifetime, then 0.2 s past it, to bracket the removal.
        Program.Wait(tacos.GetComponent<AutoDestroyAfter>().Duration - 0.1f);
        Assert.Contains(tacos, Engine.Objects);
        Program.Wait(0.2f);
        Assert.DoesNotContain(tacos, Engine.Objects);
    }
}
