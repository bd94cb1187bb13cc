/*
 * Drives the game through scripted sessions and checks what the scene's objects hold afterwards.
 * Each test calls Play to start a scene and feed it text commands (key names, "right 20", "wait
 * 1", clicks at world coordinates, menu button names), then reads state back through the Find
 * helpers, which search Engine.objects by name. Do appends commands to the same session, so one
 * test can run several phases in a row, while a further Play starts over in the named scene. Click
 * reads an object's position when it is called, before Do runs any command in the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game at a scene as play/ builds it and types play's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Returns the first object with that name, active or not, since tests also find hidden parts;
    /// LINQ's First throws if no object has the name.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(g => g.name == name);
    static Vector3 At(string name) => Find(name).transform.position;
    static PlayerController Player => Find("Player").GetComponent<PlayerController>();
    static Rigidbody2D PlayerBody => Find("Player").GetComponent<Rigidbody2D>();
    /// <summary>
    /// Returns the parameter boxed, so Assert.Equal(1f, ...) passes only if the value is stored as
    /// a float, and true or false only if stored as a bool.
    /// </summary>
    static object Animated(string parameter) => Find("Player").GetComponent<Animator>().parameters[parameter];
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Starting a scene resets the session, so anything set before this call is lost.
    /// </summary>
    static void Play(int scene, params string[] commands)
    {
        Game.Begin(scene);
        Do(commands);
    }

    static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            // The command is the failure message, so a rejected command is named in the test
            // output.
            Assert.True(Game.Do(command), command);
        }
    }

    /// <summary>
    /// Invariant formatting keeps '.' as the decimal separator whatever the machine's culture, e.g.
    /// "click 9 0.5".
    /// </summary>
    static string Click(string name) => FormattableString.Invariant($"click {At(name).x} {At(name).y}");

    // The player stands among the parts at the start and walks left to the ones further on.
    static void TakeAllParts() => Play(1, "wait 0.1", "click -1.5 0.25", "click -2.5 0.25", "left 30", "wait 1",
        "click -3.5 0.25", "click -4.5 0.25", "click -5.5 0.25");

    /// <summary>
    /// Walks to the chip at x 9, opens it, waits out the five seconds before a key may close it,
    /// then closes it with any key, leaving memoriesCollected[0] true.
    /// </summary>
    static void ReadMemoryChip() => Play(1, "right 45", "wait 1", "click 9 0.5", "wait 5", "A");

    [Fact]
    public void MainMenuFadesAndLoadsTheLevelOnAnyKey()
    {
        // "A" stands for any key; the scene changes only between 1.9 and 2.1 seconds after it.
        Play(0, "A");
        Assert.True(Find("Fade").activeSelf);
        Do("wait 1.9");
        Assert.Equal(0, Engine.scene);
        Do("wait 0.2");
        Assert.Equal(1, Engine.scene);

        // Escape on the menu quits instead of fading.
        Play(0, "Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ArrowsWalkThePlayer()
    {
        Play(1, "right 20");
        Assert.Equal(8, PlayerBody.velocity.x, 3);
        Assert.True(At("Player").x > 1);
        // Walking right reads as 1 here even though the body moves at 8.
        Assert.Equal(1f, Animated("VelocityX"));
        Assert.Equal(false, Animated("isIdle"));
        Assert.Equal(true, Animated("OnGround"));
        Do("wait 1");
        Assert.Equal(true, Animated("isIdle"));
    }

    [Theory]
    [InlineData(new int[0], 30)]
    [InlineData(new[] { 0 }, 45)]
    [InlineData(new[] { 0, 2 }, 60)]
    [InlineData(new[] { 0, 3 }, 60)]
    [InlineData(new[] { 0, 3, 4 }, 75)]
    public void SpeedIsCappedByThePartsHeld(int[] held, float cap)
    {
        Play(1, "wait 0.1");
        foreach (var id in held)
        {
            Player.bodypartsObtained[id] = true;
        }
        // Starting well above any cap means the value read back is the clamp alone, in both
        // directions.
        PlayerBody.velocity = new Vector2(100, 0);
        Do("right 1");
        Assert.Equal(cap, PlayerBody.velocity.x);
        PlayerBody.velocity = new Vector2(-100, 0);
        Do("left 1");
        Assert.Equal(-cap, PlayerBody.velocity.x);
    }

    [Fact]
    public void SpaceJumpsWithBothLegsOnTheGround()
    {
        TakeAllParts();
        Do("Space", "wait 0.3");
        Assert.True(At("Player").y > 2);

        // The jump adds lift only: walking speed carries on as it was.
        TakeAllParts();
        Do("right 10");
        float walking = PlayerBody.velocity.x;
        Do("Space");
        // Jumping must not raise horizontal speed above what walking gave.
        Assert.True(PlayerBody.velocity.x <= walking);
    }

    [Fact]
    public void NoJumpInTheAirOrWithOneLeg()
    {
        TakeAllParts();
        Do("Space", "wait 0.2");
        float rising = PlayerBody.velocity.y;
        Do("Space");
        // A second Space while rising adds no lift, so gravity keeps lowering the upward speed.
        Assert.True(PlayerBody.velocity.y < rising);

        Play(1, "wait 0.1");
        // Only index 3 is set, so no jump happens and the player stays at standing height 0.5.
        Player.bodypartsObtained[3] = true;
        Do("Space", "wait 0.3");
        Assert.Equal(0.5f, At("Player").y, 3);
    }

    [Fact]
    public void ClickingPartsInRangeTakesThem()
    {
        Play(1, "wait 0.1");
        // The player starts near the body, so its prompt shows at once.
        Assert.True(Find("BodyPrompt").activeInHierarchy);
        Do(Click("Body"));
        Assert.False(Find("Body").activeSelf);
        Assert.True(Find("BodyVisual").activeSelf);
        Assert.Equal(true, Animated("HasBody"));
        // The body raises the walking speed from 20 to 25; all parts give 40.
        Assert.Equal(25, Player.movementSpeed);

        TakeAllParts();
        Assert.All(new[] { "LeftArm", "RightArm", "LeftLeg", "RightLeg" }, part => Assert.False(Find(part).activeSelf));
        Assert.All(Player.bodypartsObtained, Assert.True);
        Assert.True(Find("RightLegVisual").activeSelf);
        Assert.True(Find("LegColliders").activeSelf);
        Assert.Equal(true, Animated("HasTwoLegs"));
        Assert.Equal(40, Player.movementSpeed);
    }

    [Fact]
    public void NoLimbBeforeTheBody()
    {
        // The click hits the left arm, but without the body it stays in the scene and index 1
        // stays false.
        Play(1, "wait 0.1", "click -2.5 0.25");
        Assert.True(Find("LeftArm").activeSelf);
        Assert.False(Player.bodypartsObtained[1]);
    }

    [Fact]
    public void DismantleThrowsThePartsBack()
    {
        TakeAllParts();
        Do("F");
        Assert.All(new[] { "Body", "LeftArm", "RightArm", "LeftLeg", "RightLeg" }, part => Assert.True(Find(part).activeSelf));
        // Each thrown part starts from its detach point.
        Assert.Equal(At("LeftArmDetach"), At("LeftArm"));
        // Velocities are checked to one decimal: the left arm flies left at 6, the right leg right
        // at 3, and the body drops at 6.
        Assert.Equal(-6, Find("LeftArm").GetComponent<Rigidbody2D>().velocity.x, 1);
        Assert.Equal(3, Find("RightLeg").GetComponent<Rigidbody2D>().velocity.x, 1);
        Assert.Equal(-6, Find("Body").GetComponent<Rigidbody2D>().velocity.y, 1);
        Assert.DoesNotContain(true, Player.bodypartsObtained);
        Assert.Empty(Player.bodypartTracker);
        Assert.False(Find("BodyVisual").activeSelf);
        Assert.False(Find("LegColliders").activeSelf);
        Assert.Equal(false, Animated("HasBody"));
        Assert.Equal(20, Player.movementSpeed);
        // With no parts held the player's rotation is no longer frozen.
        Assert.False(PlayerBody.freezeRotation);

        // After a second's wait a thrown part can be picked up again.
        Do("wait 1");
        Do(Click("Body"));
        Assert.False(Find("Body").activeSelf);
    }

    [Fact]
    public void MemoryChipOpensAndClosesAfterFiveSeconds()
    {
        // From the start the chip is out of reach, so this click opens nothing.
        Play(1, "wait 0.1", "click 9 0.5");
        Assert.Equal("", Text("MemoryTitle"));
        Do("right 45", "wait 1", "click 9 0.5");
        Assert.Equal("Memory 1", Text("MemoryTitle"));
        Assert.Equal("MemoryImage", Find("MemoryFrame").GetComponent<Image>().sprite.name);
        Assert.False(Find("MemoryChip").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Player.isPaused);
        // At 4.9 seconds a key does not close the memory and no exit hint shows yet.
        Do("wait 4.9", "A");
        Assert.True(Find("MemoryChip").activeSelf);
        Assert.Equal("", Text("MemoryExit"));
        Do("wait 0.1");
        Assert.Equal("Press any key to exit.", Text("MemoryExit"));
        Do("A");
        Assert.Equal("", Text("MemoryTitle"));
        Assert.False(Find("MemoryChip").activeSelf);
        Assert.True(Player.memoriesCollected[0]);
        Assert.False(Player.isPaused);
    }

    [Fact]
    public void RobotTakesTheMemoryAndPlaysItsSound()
    {
        ReadMemoryChip();
        Do("right 15", "wait 1");
        Assert.True(Find("RobotIcon").activeSelf);
        Do(Click("Robot"));
        // Handing over the memory clears it from the player.
        Assert.False(Player.memoriesCollected[0]);
        Assert.False(Find("RobotIcon").activeSelf);
        // played lists the names of the clips played, in order.
        Assert.Equal(new[] { "RobotSound" }, Find("Robot").GetComponent<AudioSource>().played);
    }

    [Fact]
    public void Robot1TakesTheMemorySilently()
    {
        ReadMemoryChip();
        // Click is evaluated before Do runs, so it uses Robot1's position from before the walk.
        Do("right 30", "wait 1", Click("Robot1"));
        Assert.False(Player.memoriesCollected[0]);
        Assert.Empty(Find("Robot1").GetComponent<AudioSource>().played);
    }

    [Fact]
    public void RobotDoesNothingWithoutTheMemory()
    {
        Play(1, "right 60", "wait 1");
        Assert.False(Find("RobotIcon").activeSelf);
        Do(Click("Robot"));
        Assert.Empty(Find("Robot").GetComponent<AudioSource>().played);
    }

    [Fact]
    public void RespawnGoesToTheLastCheckpoint()
    {
        // Before any checkpoint, respawn puts the player at the start, (0, 0.5); after walking 70
        // it goes to the one at (19, 1.5).
        Play(1, "right 20", "wait 1", "R");
        Assert.Equal(new Vector2(0, 0.5f), (Vector2)At("Player"));
        Do("right 70", "wait 1", "R");
        Assert.Equal(new Vector2(19, 1.5f), (Vector2)At("Player"));

        // Parts thrown off short of the checkpoint fly through it; only the player sets it.
        TakeAllParts();
        // The right arm is thrown past x 19 while the player stays short of it.
        Do("right 43", "wait 1", "F", "wait 2");
        Assert.True(At("RightArm").x > 19);
        Do("R");
        Assert.Equal(new Vector2(0, 0.5f), (Vector2)At("Player"));
    }

    [Fact]
    public void CrusherSendsThePlayerBack()
    {
        Play(1, "right 78", "wait 1");
        // The crusher stops the player between 25.75 and 28.25.
        Assert.InRange(At("Player").x, 25.75f, 28.25f);
        Do("wait 8");
        // Eight seconds later the player is back at the checkpoint's x of 19.
        Assert.Equal(19, At("Player").x);
    }

    [Fact]
    public void EscapePausesAndTheMenuResumesOrQuits()
    {
        Play(1, "Escape");
        Assert.True(Find("PauseMenu").activeSelf);
        Assert.True(Player.isPaused);
        Do("Escape");
        Assert.False(Find("PauseMenu").activeSelf);
        // The resume button unpauses the player.
        Do("Escape", "resume");
        Assert.False(Player.isPaused);
        Do("Escape", "quitToMainMenu");
        Assert.True(Find("Fade").activeInHierarchy);
        Do("wait 2");
        Assert.Equal(0, Engine.scene);

        Play(1, "Escape", "quitToDesktop");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PausedPlayerIgnoresKeysButEscapeAndTheClick()
    {
        // While paused, R, F and the walk are ignored; x > 1 comes from the walk before Escape.
        Play(1, "right 20", "wait 1", "Escape", "R", "F", "right 20");
        float x = At("Player").x;
        Assert.True(x > 1);
        Do("left 10", Click("Body"));
        // Walking stays blocked while paused, but a click still picks up the body.
        Assert.Equal(x, At("Player").x);
        Assert.True(Player.bodypartsObtained[0]);
    }

    [Fact]
    public void CrusherMovesBetweenItsEnds()
    {
        // At four seconds the crusher is at its low end, y 0.5, and at eight at its high end, y 5.
        Play(1, "wait 4");
        Assert.Equal(27, At("Crusher").x);
        Assert.Equal(0.5f, At("Crusher").y, 1);
        Do("wait 4");
        Assert.Equal(5, At("Crusher").y, 1);
    }

    [Fact]
    public void BridgeFallsUnderThePlayer()
    {
        TakeAllParts();
        Do("left 30");
        // Walking onto the bridge turns on its physics so it falls.
        Assert.True(Find("Bridge").GetComponent<Rigidbody2D>().simulated);
        Do("wait 2");
        Assert.True(At("Bridge").y < -3);
        Assert.Equal(new Vector2(0, 0.5f), (Vector2)At("Player"));
    }

    [Fact]
    public void TrampolineBouncesThePlayer()
    {
        Play(1, "right 90");
        Assert.InRange(PlayerBody.velocity.y, 10, 12);
    }

    [Fact]
    public void GearTurnsClockwise()
    {
        Play(1, "wait 1");
        // A negative z angle is clockwise, here 90 degrees after one second.
        Assert.Equal(-90, Find("Gear").transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void GateOpensAndLoadsTheCredits()
    {
        Play(1, "right 100");
        // Reaching the gate raises it to y 4.5, pauses the player and lights the end, and the
        // credits load three seconds later.
        Assert.Equal(4.5f, At("Gate").y);
        Assert.True(Player.isPaused);
        Assert.True(Find("EndLight").activeSelf);
        Do("wait 3");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void CreditsReturnToTheMainMenu()
    {
        // The credits return to the menu between 4.9 and 5.1 seconds.
        Play(2, "wait 4.9");
        Assert.Equal(2, Engine.scene);
        Do("wait 0.2");
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void TitleFadesInAndTutorialHintFadesOut()
    {
        Play(0, "wait 0.1");
        // The title starts clear and is fully shown a second later.
        Assert.Equal(0, Find("Title").GetComponent<Text>().color.a);
        Do("wait 1");
        Assert.Equal(1, Find("Title").GetComponent<Text>().color.a);

        Play(1, "right 70", "wait 1");
        var hint = Find("TutorialHint").GetComponent<Text>();
        // Reaching the tutorial area starts the hint's fade; the tutorial itself hides three
        // seconds after it is gone.
        Assert.True(hint.GetComponent<FadeOpacity>().enabled);
        Do("wait 2");
        Assert.Equal(0, hint.color.a);
        Assert.True(Find("Tutorial").activeSelf);
        Do("wait 3");
        Assert.False(Find("Tutorial").activeSelf);
    }

    [Fact]
    public void FadeOpacityReplaysWhenEnabledAgain()
    {
        Play(1, "right 70", "wait 3");
        var hint = Find("TutorialHint").GetComponent<FadeOpacity>();
        // Enabling the component again must restart the fade after it has finished, so the hint is
        // above half opacity 1.1 seconds in and clear a second later.
        hint.enabled = true;
        Do("wait 1.1");
        Assert.True(hint.text2fade.color.a > 0.5f);
        Do("wait 1");
        Assert.Equal(0, hint.text2fade.color.a);
    }

    [Fact]
    public void LightFlickersAtRandomIntervals()
    {
        Play(1);
        var light = Find("Lamp").GetComponent<Light2D>();
        var toggles = new List<float>();
        // Samples the lamp every 0.02 seconds until the clock reaches 5 and records the time of
        // each change of state.
        for (bool on = light.enabled; Time.time < 5; Do("wait 0.02"))
        {
            if (light.enabled != on)
            {
                on = light.enabled;
                toggles.Add(Time.time);
            }
        }
        Assert.True(toggles.Count > 8);
        // Zip pairs each toggle with the next, e.g. toggles at 1.00, 1.30 and 1.50 give gaps 0.30
        // and 0.20, each of which must lie in the range.
        Assert.All(toggles.Zip(toggles.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.09f, 0.53f));
    }

    [Fact]
    public void CameraMemoryAndBackgroundFollowThePlayer()
    {
        Play(1, "right 60", "wait 1");
        var player = At("Player");
        Assert.True(player.x > 16);
        // The camera copies the player's x and y at z -10.
        Assert.Equal(new Vector3(player.x, player.y, -10), At("Main Camera"));
        Assert.Equal(new Vector3(player.x, player.y + 1.5f, 0), At("MemoryOrb"));
        // The background moves half as far as the player, e.g. player x 20 puts it at 18.
        Assert.Equal(8 + player.x * 0.5f, At("Background").x, 3);
    }
}
