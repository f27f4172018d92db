// The jobs of the game, played through the start's scenes and the engine stand-in's frame step.
// They share the engine's static state, so they are all in one class and run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static void Open(string scene)
    {
        // Build reassigns the scene builders and layers each time. Load clears the object list, so
        // coroutines owned by dropped objects are discarded on the next Step.
        Program.Build();
        Engine.Load(scene);
    }

    static GameObject Find(string name)
    {
        // This returns null once an object has been destroyed, and tests rely on that to check
        // removals.
        return Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    // Plays one frame and gives how fast the object went left in it.
    static float SpeedLeft(GameObject o)
    {
        var x = o.transform.position.x;
        Program.Run("wait 0.02");
        // One frame lasts 0.02 s, so moving 0.06 units left gives 3 units per second; a positive
        // value means the object moved leftward.
        return (x - o.transform.position.x) / Time.deltaTime;
    }

    [Fact]
    public void StartButtonFadesToBlackOnceThenLoadsSousa()
    {
        Open("Title");
        Program.Run("click StartButton");
        // Two click frames and 25 waited frames make 27 frames, 0.54 s. An alpha between 0.45 and
        // 0.55 fits a single fade that has risen about 1 per second since the first click.
        Program.Run("wait 0.5");
        Program.Run("click StartButton");
        Assert.InRange(Find("Black").GetComponent<Image>().color.a, 0.45f, 0.55f);
        Program.Run("wait 0.4");
        Assert.Equal("Title", Engine.Scene);
        // The scene is still Title at about 0.94 s and is sousa by about 1.14 s.
        Program.Run("wait 0.2");
        Assert.Equal("sousa", Engine.Scene);
    }

    [Fact]
    public void ExitButtonQuitsTheGame()
    {
        // If "bogus" were run it would print the usage text, so its absence shows the loop stopped
        // right after the exit click.
        Console.SetIn(new StringReader("click ExitButton\nbogus\n"));
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Main();
        Assert.True(Engine.Quit);
        Assert.DoesNotContain("commands:", output.ToString());
        // Engine.Quit is static and would end Main at once in any later test, so it is reset.
        Engine.Quit = false;
    }

    [Fact]
    public void SpaceOnSousaLoadsMain()
    {
        Open("sousa");
        Program.Run("key UpArrow");
        Assert.Equal("sousa", Engine.Scene);
        Program.Run("key Space");
        Assert.Equal("main", Engine.Scene);
    }

    [Fact]
    public void PlayerRunsRightAndTheCameraFollowsUpTo900()
    {
        Open("main");
        var player = Find("Player");
        var camera = Find("Main Camera");
        Program.Run("wait 1");
        // At speed 10, 50 frames of 0.02 s move the player from -10 to 0.
        Assert.Equal(0, player.transform.position.x, 2);
        Assert.Equal(player.transform.position.x + 8, camera.transform.position.x, 3);
        player.transform.position = new Vector2(895, -2.3f);
        Program.Run("wait 0.1");
        // Following the player at 895 would put the camera at 903, so staying at 900 shows the
        // clamp.
        Assert.Equal(900, camera.transform.position.x);
    }

    [Fact]
    public void ArrowKeysMoveToTheLanesOfTheGroundTouched()
    {
        Open("main");
        var player = Find("Player");
        Program.Run("touch Ground3");
        Program.Run("key UpArrow");
        Assert.Equal(9.6f, player.transform.position.y);
        Program.Run("key DownArrow");
        Assert.Equal(3.6f, player.transform.position.y);
    }

    [Fact]
    public void EnemyTakesALifeAndBlinksThePlayerThroughItsHits()
    {
        Open("main");
        var player = Find("Player");
        Program.Run("touch Enemy");
        Assert.Equal(1, Life.Hp);
        Assert.Null(Find("Life3"));
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("damage", player.GetComponent<AudioSource>().clip.name);
        Program.Run("wait 0.5");
        Program.Run("touch Enemy");
        // Within 0.5 s of a hit the player is still on PlayerDamege, so Run skips the trigger and
        // Hp is unchanged.
        Assert.Equal(1, Life.Hp);
        Assert.Equal(LayerMask.NameToLayer("PlayerDamege"), player.layer);
        Program.Run("wait 0.4");
        // By 0.9 s after the hit the layer is back to Player and the blinking has ended at full
        // alpha.
        Assert.Equal(LayerMask.NameToLayer("Player"), player.layer);
        Assert.Equal(1f, player.GetComponent<Renderer>().material.color.a);
    }

    [Fact]
    public void ThirdHitStopsThePlayerFadesAndLoadsGameOver()
    {
        Open("main");
        var player = Find("Player");
        Program.Run("touch Enemy");
        // Each wait of one second lets the previous blink end, so every touch lands as a new hit.
        Program.Run("wait 1");
        Program.Run("touch Enemy");
        Program.Run("wait 1");
        Program.Run("touch Enemy");
        Assert.Equal(-1, Life.Hp);
        var x = player.transform.position.x;
        Program.Run("touch Ground2");
        Program.Run("touch goal");
        Program.Run("key UpArrow");
        Program.Run("wait 0.5");
        Assert.Equal(x, player.transform.position.x);
        // After the third hit, ground, goal and arrow keys no longer move the player or show
        // ClearText.
        Assert.Equal(-2.3f, player.transform.position.y);
        Assert.False(Find("ClearText").activeSelf);
        Assert.InRange(Find("Black").GetComponent<Image>().color.a, 0.45f, 0.52f);
        // Life ignores hits once it has run out.
        Find("Life").GetComponent<Life>().DamegeLife();
        Assert.Equal(-1, Life.Hp);
        Program.Run("wait 0.6");
        Assert.Equal("Game over", Engine.Scene);
    }

    [Fact]
    public void GoalShowsClearAndLoadsClearTwoSecondsLater()
    {
        Open("main");
        Program.Run("touch goal");
        Assert.True(Find("ClearText").activeSelf);
        // On reaching the goal the player is destroyed, so Find gives null.
        Assert.Null(Find("Player"));
        Program.Run("wait 1.9");
        Assert.Equal("main", Engine.Scene);
        Program.Run("wait 0.2");
        Assert.Equal("Clear", Engine.Scene);
    }

    [Fact]
    public void SliderShowsThePlayersXPlusTenUntilTheGoal()
    {
        Open("main");
        var slider = Find("Slider").GetComponent<Slider>();
        Program.Run("wait 1");
        Assert.Equal(Find("Player").transform.position.x + 10, slider.value);
        Program.Run("touch goal");
        var value = slider.value;
        Program.Run("wait 0.5");
        // The player is gone after the goal, and the slider keeps its last value.
        Assert.Equal(value, slider.value);
    }

    [Fact]
    public void RedEnemyWaitsForTheCameraThenAlternatesItsSpeeds()
    {
        Open("main");
        var red = Find("RedEnemy");
        Program.Run("wait 0.5");
        // The camera sits 8 units ahead of the player, so it reaches x 6, within 9 units of the
        // red enemy at 15, only about 0.8 s in. The loop then waits frame by frame for the enemy's
        // first move.
        Assert.Equal(15, red.transform.position.x);
        while (red.transform.position.x == 15)
        {
            Program.Run("wait 0.02");
        }
        Program.Run("wait 0.2");
        Assert.Equal(3, SpeedLeft(red), 3);
        Program.Run("wait 0.5");
        // The range allows for a faster phase whose speed may vary between runs.
        Assert.InRange(SpeedLeft(red), 3.99f, 7.01f);
        Program.Run("wait 0.5");
        Assert.Equal(3, SpeedLeft(red), 3);
    }

    [Fact]
    public void YellowEnemyWaitsForTheCameraThenRunsLeft()
    {
        Open("main");
        var yellow = Find("YellowEnemy");
        Program.Run("wait 2");
        // The yellow enemy at 30 comes within 9 units once the camera reaches 21, which is about
        // 2.3 s in, so at 2 s it has not moved.
        Assert.Equal(30, yellow.transform.position.x);
        Program.Run("wait 0.5");
        Assert.InRange(SpeedLeft(yellow), 6.99f, 10.01f);
    }

    [Theory]
    [InlineData("Clear", "ClearText")]
    [InlineData("Game over", "GameOverText")]
    public void EndingShowsItsTextAndButtonsWhichLoadMainOrTitle(string scene, string text)
    {
        Open(scene);
        Assert.True(new[] { text, "RetryButton", "TitleButton" }.All(name => Find(name).activeSelf));
        Program.Run("click RetryButton");
        Assert.Equal("main", Engine.Scene);
        // The first click has already loaded main, so the ending scene is rebuilt to test the
        // other button.
        Open(scene);
        Program.Run("click TitleButton");
        Assert.Equal("Title", Engine.Scene);
    }

    [Fact]
    public void CommandsThatDoNotApplyHereChangeNothing()
    {
        Open("Title");
        // Ending-scene buttons from earlier tests can still be in Program's map, but they are not
        // among the loaded objects, so the click is refused.
        Assert.StartsWith("no active button RetryButton", Program.Run("click RetryButton"));
        Assert.StartsWith("no player", Program.Run("touch Enemy"));
        // Scene names are matched with their exact case, so "Main" is not the scene "main".
        Assert.Throws<ArgumentException>(() => SceneManager.LoadScene("Main"));
        Program.Run("wait 0.1");
        Assert.Equal("Title", Engine.Scene);
        Assert.False(Find("Black").activeSelf);
    }
}
