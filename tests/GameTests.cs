/*
 * Checks the scene with xUnit, which builds a new GameTests, and so a new Scene, for each test;
 * each test steps frames by hand and compares the camera, diver, tiles, bubbles and coins with
 * positions worked out from the 800 by 600 screen and orthographicSize 5. Parallel runs are turned
 * off because the engine keeps its world in static fields, which every Scene constructor resets,
 * so two tests at once would share and wipe one world. MotionSteps, built with the scene's own
 * numbers, predicts each burst of camera steps, and BurstLength is their sum.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    Scene scene = new Scene();
    MotionSteps steps = new MotionSteps(2, 0.3f, 30);

    float[] Steps() => Enumerable.Range(0, steps.getLength()).Select(i => steps.getStepAt(i).x).ToArray();

    float BurstLength() => Steps().Sum();

    float[] Xs<T>() where T : Component => Engine.Live<T>().Select(c => c.transform.position.x).ToArray();

    [Fact]
    public void BackgroundTilesCoverTheViewAndWrapAtItsEdges()
    {
        Engine.Frame();
        // Half-width 6.67, tiles 4 wide: 5 clones from x 0, then the rightmost wraps to the left.
        Assert.Equal(new[] { -4f, 0f, 4f, 8f, 12f }, scene.Tiles());
        Assert.Null(scene.background.GetComponent<SpriteRenderer>());
        Engine.Frame();
        Assert.Equal(new[] { -8f, -4f, 0f, 4f, 8f }, scene.Tiles());
        scene.camera.transform.position = new Vector3(4, 0, -10);
        Engine.Frame();
        Assert.Equal(new[] { -4f, 0f, 4f, 8f, 12f }, scene.Tiles());
        scene = new Scene();
        scene.camera.GetComponent<BackgroundScrolling>().Compress = 1;
        Engine.Frame();
        // Compress 1 spaces tiles 3 apart, and the wrapped tile keeps that spacing.
        Assert.Equal(new[] { -3f, 0f, 3f, 6f, 9f, 12f }, scene.Tiles());
    }

    [Fact]
    public void PageUpSwimsCameraAndDiverTogetherOneBurstAtATime()
    {
        scene.Press(KeyCode.PageUp);
        // The camera takes its first step on the same frame as the key press, starting from x 0.
        Assert.Equal(steps.getStepAt(0).x, scene.camera.transform.position.x);
        Assert.Equal(-3 + steps.getStepAt(0).x, scene.diver.transform.position.x);
        Engine.Frame();
        // A second PageUp pressed during a burst starts nothing, so there is one trigger, one
        // sound and one burst's distance in all.
        scene.Press(KeyCode.PageUp);
        scene.Wait(1);
        Assert.Equal(new[] { "Swimming" }, scene.diver.GetComponent<Animator>().triggers);
        Assert.Equal(1, scene.swimSound.plays);
        Assert.Equal(BurstLength(), scene.camera.transform.position.x, 0.001);
        Assert.Equal(BurstLength() - 3, scene.diver.transform.position.x, 0.001);
    }

    [Fact]
    public void PageDownRepeatsBurstsUntilPressedAgain()
    {
        scene.Press(KeyCode.PageDown);
        Assert.True(CameraMovement.isAutomatic);
        // 2.1 s is 126 frames, in which three bursts start; the 2 s after switching off let the
        // last burst finish.
        scene.Wait(2.1f);
        scene.Press(KeyCode.PageDown);
        Assert.False(CameraMovement.isAutomatic);
        scene.Wait(2);
        Assert.Equal(3, scene.swimSound.plays);
        Assert.Equal(3 * BurstLength(), scene.camera.transform.position.x, 0.001);
    }

    [Fact]
    public void MotionStepsPeakAtTheMiddleAndAddUpToAboutTravelDist()
    {
        float[] xs = Steps();
        // With 30 steps, the largest step is at index 15.
        Assert.Equal(15, Array.IndexOf(xs, xs.Max()));
        Assert.Equal(2, BurstLength(), 0.1);
    }

    [Fact]
    public void ClickReleasesABubbleThatRisesAndIsDestroyedAboveTheView()
    {
        // The click maps to x = (600/800 - 0.5) * 10 * 4/3 = 3.33 and y = (450/600 - 0.5) * 10 =
        // 2.5.
        Input.Click(new Vector3(600, 450));
        Engine.Frame();
        Transform bubble = Engine.Live<BubbleMovement>().Single().transform;
        Assert.Equal(10 / 3f, bubble.position.x, 0.001);
        Assert.Equal(2.5f, bubble.position.y);
        Engine.Frame();
        // Each frame raises the bubble by its speed of 0.05, while x drifts by at most the 0.02
        // wiggle.
        Assert.Equal(2.55f, bubble.position.y, 0.001);
        Assert.Equal(10 / 3f, bubble.position.x, 0.021);
        scene.Wait(1);
        // 60 more frames at 0.05 take it to about 5.55, above the view's top edge at 5.
        Assert.Empty(Engine.Live<BubbleMovement>());
        Assert.Equal(0, scene.bubble.transform.position.y);
    }

    [Fact]
    public void CoinsAppearAheadOfTheCameraAndVanishBehindIt()
    {
        // 0.67 of the half-width: 4/3 * 5 * 0.67, about 4.47 ahead of the camera.
        float coindistance = 4 / 3f * 5 * .67f;
        Engine.Frame();
        Assert.Equal(new[] { coindistance }, Xs<CoinBehavior>());
        scene.camera.transform.position = new Vector3(5, 0, -10);
        Engine.Frame();
        Engine.Frame();
        scene.camera.transform.position = new Vector3(12, 0, -10);
        Engine.Frame();
        // The first coin, at about 4.47, is more than a half-width behind the camera at 12 and is
        // gone.
        Assert.Equal(new[] { 5 + coindistance, 12 + coindistance }, Xs<CoinBehavior>());
    }

    [Fact]
    public void DiverCollectsTheCoinsItTouchesAndNothingElseDoes()
    {
        StringWriter log = new StringWriter();
        // The stub's Debug.Log writes to Console, so the test can search the log.
        Console.SetOut(log);
        Engine.Frame();
        // A rock overlapping the coin must leave it in place and the label unchanged.
        GameObject rock = new GameObject("Rock");
        rock.AddComponent<Collider2D>().size = new Vector3(1, 1);
        rock.transform.position = new Vector3(Xs<CoinBehavior>()[0], 0);
        Engine.Frame();
        Assert.Single(Engine.Live<CoinBehavior>());
        Assert.Equal("Coins", scene.inventory.itemCountLabel.text);
        // Six bursts carry the diver through exactly two coins.
        for (int i = 0; i < 6; i++)
        {
            scene.Press(KeyCode.PageUp);
            scene.Wait(1);
        }
        Assert.Equal("2", scene.inventory.itemCountLabel.text);
        Assert.Equal(2, scene.coinSound.plays);
        Assert.Contains("collision", log.ToString());
    }
}
