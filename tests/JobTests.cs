// One short test for each thing the game does, each started through the example's own scenes.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each fact drives the game through Host commands, then checks scene, component, physics or
/// Time.timeScale state. The assembly attribute above turns off parallel runs in xUnit, because
/// every test reads the same static Host objects and the global time scale.
/// </summary>
public class JobTests
{
    // Seed 7 starts the match on the map "Pool", the one with floats.
    internal static void Play(int seed = 7)
    {
        // The 4.1 second wait runs just past the four-second start freeze timed in
        // RoundStartPutsPlayersOnSpawnsAndFreesThemAfterFourSeconds, so players can already move
        // when Play returns.
        Host.Start(seed);
        Host.Command("click play");
        Host.Command("wait 4.1");
    }

    internal static Rigidbody2D Body(GameObject player) => player.GetComponent<Rigidbody2D>();
    /// <summary>
    /// A fall deactivates one heart, so a full row gives 3 and one fall gives 2.
    /// </summary>
    internal static int Hearts(GameObject[] hearts) => hearts.Count(h => h.activeSelf);
    /// <summary>
    /// Single throws unless exactly one map is active, so every caller also asserts that only one
    /// map is shown.
    /// </summary>
    internal static GameObject ActiveMap() => Host.Deth.maps.Single(m => m.activeSelf);

    // Blue runs off the left edge of the map, and the next round starts.
    internal static void BlueFalls()
    {
        // Blue moves with WASD, so A runs it off the left edge.
        Host.Command("hold A 2");
        // 6.2 seconds is the 2.1 second map change plus the 4.1 second freeze, so after this call
        // the next round can already be played.
        Host.Command("wait 6.2");
    }

    // Starts matches with new seeds until the first modifier to come up is this one.
    internal static void Until(string modifier)
    {
        // Tries seeds 1 to 299 in order. Each Play restarts the match, so the modifier is always
        // checked on a fresh game.
        for (int seed = 1; seed < 300; seed++)
        {
            Play(seed);
            // The play count is saved before waiting. A rise in the count, checked once per frame,
            // is taken as the moment a modifier has come up and its icon can be read.
            int sounds = Host.Mods.audS.plays;
            while (Host.Mods.audS.plays == sounds) Engine.Frame();
            // The modifier is known by the sprite name on the death manager's icon, so the names
            // passed in must match sprite names exactly.
            if (Host.Deth.icon.GetComponent<SpriteRenderer>().sprite.name == modifier) return;
        }
        Assert.Fail(modifier + " never came up");
    }

    internal static KeyCode[] Keys(GameObject player)
    {
        CharacterMovement mv = player.GetComponent<CharacterMovement>();
        // The order is up, down, left, right, which matches the { W, S, A, D } and { I, K, J, L }
        // arrays the tests compare against.
        return new[] { mv.up, mv.down, mv.left, mv.right };
    }

    /// <summary>
    /// Needs an exact match of the whole string, not a substring.
    /// </summary>
    static bool Shows(string text) => Object.FindObjectsOfType<TMP_Text>().Any(t => t.text == text);

    [Fact]
    public void PlayLoadsTheGameScene()
    {
        Host.Start(1);
        Host.Command("click play");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StoryShowsEachLineForItsTime()
    {
        Host.Start(1);
        CambiadorDeEscena menu = Host.Menu;
        Host.Command("click story");
        Assert.True(menu.canvSt.activeSelf);
        Assert.False(menu.canvPaps.activeSelf);
        Assert.False(menu.partic.activeSelf);
        Assert.True(Shows(menu.st.story[0]));
        Host.Command("wait 3");
        Assert.True(Shows(menu.st.story[1]));
    }

    /// <summary>
    /// Timeline: after wait 1 plus hold D 1, two seconds have passed and Blue is still on its
    /// spawn. Wait 2.1 brings the total to 4.1, the countdown text is gone, and D now moves Blue
    /// right.
    /// </summary>
    [Fact]
    public void RoundStartPutsPlayersOnSpawnsAndFreesThemAfterFourSeconds()
    {
        Host.Start(7);
        Host.Command("click play");
        Host.Command("wait 1");
        MapCode map = ActiveMap().GetComponent<MapCode>();
        Assert.Equal(map.SwPB.position.x, Host.Blue.transform.position.x);
        Assert.Equal(map.SwPR.position.x, Host.Red.transform.position.x);
        Assert.True(Shows("3.. 2.. 1.. GO!"));
        Host.Command("hold D 1");
        Assert.Equal(map.SwPB.position.x, Host.Blue.transform.position.x);
        Host.Command("wait 2.1");
        Assert.False(Shows("3.. 2.. 1.. GO!"));
        Host.Command("hold D 0.5");
        Assert.True(Host.Blue.transform.position.x > map.SwPB.position.x);
    }

    [Fact]
    public void KeysMoveAPlayerAndABumpPushesTheOtherAway()
    {
        Play();
        // D pushes Blue right and J pushes Red left until they meet. Red then moving right and
        // Blue moving left, both faster than 5, shows the bump reversed them.
        Host.Command("hold D J 0.8");
        Assert.True(Body(Host.Red).velocity.x > 5);
        Assert.True(Body(Host.Blue).velocity.x < -5);
    }

    [Fact]
    public void AFallCostsAHeartAndBringsANewMapAfterTwoSeconds()
    {
        Play();
        MapCode map = ActiveMap().GetComponent<MapCode>();
        Host.Command("hold A 2");
        // One heart lost and one sound played on the death manager's audio.
        Assert.Equal(2, Hearts(Host.Deth.heartsBlue));
        Assert.Equal(1, Host.Deth.auS.plays);
        Assert.NotEqual(map.SwPB.position.x, Host.Blue.transform.position.x);
        Host.Command("wait 2.1");
        // After 2.1 seconds Blue stands on the spawn of whichever map is now active, while Red
        // still has all three hearts.
        Assert.Equal(ActiveMap().GetComponent<MapCode>().SwPB.position.x, Host.Blue.transform.position.x);
        Assert.Equal(3, Hearts(Host.Deth.heartsRed));
    }

    [Fact]
    public void TheThirdFallShowsTheDeathScreen()
    {
        Play();
        BlueFalls();
        BlueFalls();
        BlueFalls();
        DeathScreen screen = Host.Deth.deathScreen.GetComponent<DeathScreen>();
        Assert.True(screen.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("RED", screen.winner.text);
        Assert.Equal("BLUE", screen.loser.text);
        Assert.Contains(screen.loserTxt.text, screen.loser_Motivation);
        // Escape over the death screen leaves time stopped and the pause overlay at alpha 0, so
        // the pause menu does not open there.
        Host.Command("press Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Host.Mods.pauseScreen.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void ReturnStartsARematchAndSpaceGoesToTheMenu()
    {
        Play();
        BlueFalls();
        BlueFalls();
        BlueFalls();
        // Return clears the death screen, restores time and refills hearts. The 4.1 second wait
        // lets the new round's freeze end before the next falls.
        Host.Command("press Return");
        Assert.False(Host.Deth.deathScreen.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(3, Hearts(Host.Deth.heartsBlue));
        Host.Command("wait 4.1");
        BlueFalls();
        BlueFalls();
        BlueFalls();
        Host.Command("press Space");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapeTogglesThePause()
    {
        Play();
        SpriteRenderer pause = Host.Mods.pauseScreen.GetComponent<SpriteRenderer>();
        Host.Command("press Escape");
        Assert.Equal(0, Time.timeScale);
        // 0.75 is the overlay alpha while paused, and 0 when the game runs.
        Assert.Equal(0.75f, pause.color.a);
        Host.Command("hold D 1");
        Host.Command("press Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, pause.color.a);
        // A key held through the pause pushes no one once the game runs again.
        Host.Command("wait 0.1");
        Assert.True(Body(Host.Blue).velocity.x < 1);
    }

    [Fact]
    public void FloatsThrowPlayersBack()
    {
        Play();
        // The true argument includes inactive floats. The first float found is the target.
        Vector2 floatAt = ActiveMap().GetComponentsInChildren<flotadorBounce>(true)[0].transform.position;
        Vector2 towards = new Vector2(0, 0);
        // Each 0.02 second step pushes Blue right and up or down toward the float, for at most 100
        // steps or until Blue is within 1 unit. The variable towards keeps the last approach
        // direction, so a negative dot product means Blue now moves away from the float.
        for (int i = 0; i < 100 && ((Vector2)Host.Blue.transform.position - floatAt).magnitude > 1; i++)
        {
            towards = floatAt - (Vector2)Host.Blue.transform.position;
            Host.Command(floatAt.y > 0 ? "hold W D 0.02" : "hold S D 0.02");
        }
        Assert.True(Vector2.Dot(Body(Host.Blue).velocity, towards) < 0);
    }

    [Fact]
    public void EachModifierHasItsEffect()
    {
        KeyCode[] wasd = { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D }, ikjl = { KeyCode.I, KeyCode.K, KeyCode.J, KeyCode.L };
        Until("SlipperyGround");
        Host.Command("hold D 0.3");
        Host.Command("wait 1");
        Assert.True(Body(Host.Blue).velocity.x > 4);

        Until("MindControl");
        Assert.Equal(ikjl, Keys(Host.Blue));
        Assert.Equal(wasd, Keys(Host.Red));
        Host.Command("hold I 0.3");
        Assert.True(Host.Blue.transform.position.y > 0);

        Until("Dizzy");
        // Dizzy gives Blue the same four keys in a shuffled order. Sorting both arrays proves the
        // set is unchanged.
        Assert.Equal(wasd.Order(), Keys(Host.Blue).Order());
        Assert.NotEqual(wasd, Keys(Host.Blue));
        Assert.Equal(ikjl, Keys(Host.Red));

        Until("Lagged");
        float start = Host.Blue.transform.position.x;
        Host.Command("hold D 1");
        Assert.True(Host.Blue.transform.position.x - start < 4);
        Host.Command("hold J 1");
        Assert.True(Body(Host.Blue).angularVelocity > 0);

        Until("Shout");
        start = Host.Blue.transform.position.x;
        Host.Command("hold D 0.5");
        Assert.Equal(start, Host.Blue.transform.position.x);
        // With Shout, D alone leaves Blue where it is, but D held during the shout command carries
        // it more than 2 units.
        Host.Command("shout 0.5 D 0.5");
        Assert.True(Host.Blue.transform.position.x - start > 2);

        Until("Lemons");
        Host.Command("wait 1");
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("lemon"));

        Until("Spin");
        Host.Command("wait 0.5");
        Assert.True(Body(Host.Blue).rotation > 0);

        Until("ClickToWin");
        start = Host.Blue.transform.position.x;
        Host.Command("hold D 0.5");
        Assert.True(Host.Blue.transform.position.x - start < 0.5);

        Until("Football");
        // The ball starts at the origin and is gone after 5 seconds.
        Assert.Equal(new Vector2(0, 0), (Vector2)GameObject.FindGameObjectsWithTag("ball").Single().transform.position);
        Host.Command("wait 5");
        Assert.Empty(GameObject.FindGameObjectsWithTag("ball"));
    }

    [Fact]
    public void TheBallBouncesOffTheWalls()
    {
        Until("Football");
        Rigidbody2D ball = Body(GameObject.FindGameObjectsWithTag("ball").Single());
        // K is Red's down key. Blue then nudges right in 0.02 second steps until the ball moves
        // right, then waits until the ball's velocity turns negative, with at most 200 steps in
        // each loop.
        Host.Command("hold K 0.1");
        for (int i = 0; i < 200 && ball.velocity.x <= 0; i++) Host.Command("hold D 0.02");
        for (int i = 0; i < 200 && ball.velocity.x > 0; i++) Host.Command("wait 0.02");
        Assert.True(ball.velocity.x < 0);
        // The bound is half the map collider's width plus 1. For a width of 20, the ball must be
        // left of x = 11, so it turned back at the wall.
        Assert.True(ball.transform.position.x < ActiveMap().GetComponent<BoxCollider2D>().size.x / 2 + 1);
    }

    // The rules that the jobs rest on.
    [Fact]
    public void AFallRevertsTheModifier()
    {
        foreach (string modifier in new[] { "SlipperyGround", "MindControl", "Lagged", "Spin", "ClickToWin" })
        {
            Until(modifier);
            CharacterMovement blue = Host.Blue.GetComponent<CharacterMovement>();
            // Pressing the key Blue currently has as left works under every mapping, including
            // MindControl. It stops as soon as a heart is lost.
            for (int i = 0; i < 300 && Hearts(Host.Deth.heartsBlue) == 3; i++) Host.Command("press " + blue.left);
            Host.Command("wait 2.1");
            Assert.Equal(new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D }, Keys(Host.Blue));
            // Defaults after a fall: movForce 15, bounceBase 18, both flags off, drag 1 and no
            // spin.
            Assert.Equal((15f, 18f, false, false), (blue.movForce, blue.bounceBase, blue.clickToWin, blue.spint));
            Assert.Equal((1f, 0f), (Body(Host.Blue).drag, Body(Host.Blue).angularVelocity));
        }
    }

    [Fact]
    public void NoHeartIsLostWhileThePlayersAreInmortal()
    {
        Play();
        // Blue runs off the left edge and Red off the right. A total of 5 means only one of the
        // six hearts goes in that window.
        Host.Command("hold A L 2");
        Assert.Equal(5, Hearts(Host.Deth.heartsBlue) + Hearts(Host.Deth.heartsRed));
    }
}
