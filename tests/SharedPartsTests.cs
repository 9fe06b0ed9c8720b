/*
 * Tests drive the game's components through the HostTest harness. Each test builds objects with
 * Level, Add, Make or Ball, steps time with Frame and Play, and feeds input through Input, Touch
 * and Click. It then checks transforms, time scale and PlayerPrefs, or the shared printed log
 * through AssertPrinted, AssertNotPrinted and Count. Within a test, components are wired up before
 * the first Frame, and later steps build on the state that earlier steps left behind.
 */
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using Xunit;

public class SharedPartsTests : HostTest
{
    [Fact]
    public void LeavingALevel()
    {
        Level();
        var touchStates = Add<TouchStates>("TouchStates");
        touchStates.blackOverlay = Add<Image>("Black");
        // The overlay starts fully transparent and inactive.
        touchStates.blackOverlay.color = new Color(0, 0, 0, 0);
        touchStates.blackOverlay.gameObject.SetActive(false);
        touchStates.BTM = Add<Image>("BTM");
        RectTransform btm = touchStates.BTM.rectTransform;
        btm.anchoredPosition = new Vector2(0, 200);
        // This object must exist under this name so that GameObject.Find can locate it for the tap
        // further down.
        new GameObject("confirmBTM", typeof(Button));
        Frame();

        Input.SetKey(KeyCode.R, true);
        // Holding R for 0.3 s brings BTM from y 200 down to 0, and 3 s later it is back at 200.
        Play(0.3f);
        Input.SetKey(KeyCode.R, false);
        Assert.Equal(0, btm.anchoredPosition.y, 3);
        Play(3f);
        Assert.Equal(200, btm.anchoredPosition.y, 3);

        // This pref is set before the tilt frame, and that tilt of 1.5 on x brings the menu down
        // again.
        PlayerPrefs.SetString("firstTime", "false");
        Input.acceleration = new Vector2(1.5f, 0);
        Frame();
        Input.acceleration = Vector3.zero;
        Play(0.3f);
        Assert.Equal(0, btm.anchoredPosition.y, 3);

        Input.SetKey(KeyCode.Escape, true);
        Frame();
        AssertPrinted("Application quits");
        Input.SetKey(KeyCode.Escape, false);

        Splash.Tap(GameObject.Find("confirmBTM"));
        // The confirm tap starts a scene load that has not happened after 0.5 s but has happened
        // after 1 s.
        Play(0.5f);
        AssertNotPrinted("Scene loaded");
        Play(0.5f);
        AssertPrinted("Scene loaded: Splash");
    }

    [Fact]
    public void PressAndReleaseOnOneObjectClicksIt()
    {
        Level();
        Add<TouchStates_02>("TouchStates").doorSound = Clip("door");
        // The default unit box scaled by 2 around (1, 1) spans 0 to 2 on each axis. A release at
        // (3, 3) misses the door and a release at (0.5, 0.5) hits it.
        GameObject door = Make("DoorFront", new Vector2(1, 1), typeof(BoxCollider), typeof(Animator));
        door.transform.localScale = new Vector3(2, 2, 1);
        Frame();

        Touch(TouchPhase.Began, At(1.5f, 1.5f));
        Touch(TouchPhase.Ended, At(3, 3));
        // The press landed on the door but the release did not, so nothing opens.
        AssertNotPrinted("OpenDoor");

        Touch(TouchPhase.Began, At(1.5f, 1.5f));
        Touch(TouchPhase.Ended, At(0.5f, 0.5f));
        AssertPrinted("DoorFront animates OpenDoor");
        AssertPrinted("plays door");
    }

    [Fact]
    public void FingersDragTaggedObjects()
    {
        Level();
        // Only A and B get the DragObj tag further down, so the finger on C must not drag it.
        GameObject a = Make("A", new Vector3(-2, 0, 1), typeof(BoxCollider), typeof(Recorder));
        GameObject b = Make("B", new Vector3(2, 0, 2), typeof(BoxCollider), typeof(Recorder));
        GameObject c = Make("C", new Vector2(0, 3), typeof(BoxCollider), typeof(Recorder));
        a.tag = b.tag = "DragObj";
        Frame();

        Touch(TouchPhase.Began, At(-1.8f, 0.2f), At(2.1f, -0.1f), At(0, 3));
        Touch(TouchPhase.Moved, At(-0.8f, 1.2f), At(3.1f, 0.9f), At(0, 4));
        // Each object moves by the finger's delta and keeps its depth. A's finger starts 0.2 off
        // its centre at (-1.8, 0.2) and moves to (-0.8, 1.2), so A ends at (-1, 1, 1).
        Assert.Equal(new Vector3(-1, 1, 1), a.transform.position);
        Assert.Equal(new Vector3(3, 1, 2), b.transform.position);
        Touch(TouchPhase.Moved, At(-0.8f, 1.2f), At(3.1f, 0.9f), At(0, 4));
        Touch(TouchPhase.Ended, At(-0.8f, 1.2f), At(3.1f, 0.9f), At(0, 4));
        foreach (string message in new[] { "DragStarted", "IsGettingDragged", "StoppedGettingDragged", "DragStopped" })
        {
            AssertPrinted("A " + message);
            AssertPrinted("B " + message);
        }
        AssertNotPrinted("C Drag");
        Click(At(-0.8f, 1.2f));
        // The earlier drag logged one DragStopped for A, and the click on A logs a second.
        Assert.Equal(2, Count("A DragStopped"));
    }

    [Fact]
    public void SoundManagerPlaysEffects()
    {
        Level();
        Frame();
        var second = new GameObject("SoundManager", typeof(SoundManager));
        // The SoundManager added after the first frame is destroyed by the scene load, and the
        // first instance stays reachable through SoundManager.instance.
        SceneManager.LoadScene("Level_01");
        Frame();
        Assert.True(second == null);
        SoundManager sounds = SoundManager.instance;

        sounds.PlaySingle(Clip("first", 2));
        sounds.PlaySingle(Clip("second", 2));
        // Two overlapping clips each go to their own effect source, in call order. The 2.1 s wait
        // lets both 2 s clips finish.
        Assert.Equal("first", sounds.efxSources[0].clip.name);
        Assert.Equal("second", sounds.efxSources[1].clip.name);
        Play(2.1f);

        for (int i = 0; i < 40; i++) sounds.PlayInteractSound();
        string[] taps = Printed.Split('\n').Where(line => line.Contains("plays interact_")).ToArray();
        // Across 40 calls, no interact sound repeats back to back.
        for (int i = 1; i < taps.Length; i++) Assert.NotEqual(taps[i - 1], taps[i]);

        BallBehaviour ball = Ball("Ball", new Vector2(1, 1), typeof(Recorder));
        var wall = new Collision2D(Make("Wall", typeof(BoxCollider2D)).GetComponent<Collider2D>());
        ball.SendMessage("OnCollisionEnter2D", wall);
        Play(1f);
        ball.SendMessage("OnCollisionEnter2D", wall);
        // A second impact one second after the first plays no sound. One at 1.5 s does, so the
        // cooldown falls between those times.
        Assert.Equal(1, Count("plays ball_impact_0"));
        Play(0.5f);
        ball.SendMessage("OnCollisionEnter2D", wall);
        Assert.Equal(2, Count("plays ball_impact_0"));
    }

    [Fact]
    public void ProgressBarScalesThroughItsStates()
    {
        var bar = Add<LoaderLogic>("Loader");
        bar.transform.localScale = new Vector3(0, 1, 1);
        Play(0.3f);
        // The bar grows from 0 to 1 in under 0.3 s.
        Assert.Equal(1, bar.transform.localScale.x, 3);
        foreach (float x in new[] { 7f, 13, 20, 27, 33 })
        {
            bar.AddState();
            Play(0.25f);
            // Each state step settles within 0.25 s, giving the sequence 7, 13, 20, 27, 33.
            Assert.Equal(x, bar.transform.localScale.x, 3);
        }
        bar.DecreaseState();
        Play(0.25f);
        // Stepping back from 33 returns the bar to the previous value, 27.
        Assert.Equal(27, bar.transform.localScale.x, 3);
    }

    [Theory]
    [InlineData(1080, 1920, 9.55f)]
    [InlineData(1080, 2160, 11f)]
    [InlineData(1080, 2400, 11.7f)]
    public void CameraFitsTheScreen(int width, int height, float size)
    {
        Screen.SetResolution(width, height, true);
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        camera.AddComponent<CameraZoom>();
        // The size is compared exactly, with no precision argument, so the expected values must
        // match CameraZoom's arithmetic exactly.
        Assert.Equal(size, camera.GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void CursorHasItsHotSpotAtTheCentre()
    {
        var cursor = Add<CustomCursor>("Cursor");
        cursor.cursorTexture = new Texture2D(32, 48) { name = "hand" };
        Frame();
        // A 32 by 48 texture puts its hot spot at half of each side, (16, 24).
        AssertPrinted("Cursor shows hand at hot spot (16.00, 24.00)");
        cursor.SendMessage("OnMouseExit");
        AssertPrinted("Cursor set back");
    }

    [Fact]
    public void SpeedKeysSetTheTimeScale()
    {
        new GameObject("TimeScale", typeof(TimeScale));
        Input.inputString = "3";
        Frame();
        Frame();
        // The digit key is read and applied within two frames.
        Assert.Equal(3, Time.timeScale);
        Input.inputString = "s";
        Frame();
        Assert.Equal(0.2f, Time.timeScale);
    }

    [Fact]
    public void BallRespawnsAndEndsTheLevel()
    {
        Level();
        BallBehaviour ball = Ball("Ball", new Vector2(1, 1), typeof(Recorder));
        ball.RB.velocity = new Vector2(3, 0);
        Play(1f);
        // A velocity of (3, 0) leaves the ball at (1, 1) after one second.
        Assert.Equal(new Vector3(1, 1, 0), ball.transform.position);

        ball.SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        // A Boundary trigger moves the ball at once to (-4, 4, 0).
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);
        AssertPrinted("Ball Respawned");
        AssertPrinted("plays ball respawn");

        ball.transform.position = new Vector2(2, 2);
        ball.RB.velocity = new Vector2(3, 0);
        ball.SendMessage("OnTriggerEnter2D", Trigger("Spikes", "DeathZone"));
        AssertPrinted("Ball DieAnimation");
        AssertPrinted("plays ball death_generic");
        Play(0.9f);
        Play(0.2f);
        // After a DeathZone hit, the ball is back at (-4, 4, 0) within 1.1 s.
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);

        ball.transform.position = new Vector2(2, 2);
        Play(0.9f);
        // Even when moved to (2, 2), the ball is found at (-4, 4, 0) again after 0.9 s.
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);

        ball.currentLevelId = 2;
        ball.win = Clip("win");
        ball.black = Add<Image>("Black");
        ball.black.color = new Color(0, 0, 0, 0);
        var finish = Add<SendNextLevel>("Finish");
        finish.bb = ball;
        finish.NextLevel();
        AssertPrinted("plays win");
        Play(2.1f);
        // Finishing level 2 stores 3 as the highest level, fades the overlay to opaque black and
        // loads Splash within 2.1 s.
        Assert.Equal(3, PlayerPrefs.GetInt("highestLevelId"));
        Assert.Equal(Color.black, ball.black.color);
        AssertPrinted("Scene loaded: Splash");
    }

    [Fact]
    public void DoorBallReplaysItsRespawnAndIsPushedRight()
    {
        Level();
        GameObject door = Make("Door", new Vector2(5, 0), typeof(ForceAfterAnim));
        GameObject doorBall = Make("DoorBall", typeof(Rigidbody2D), typeof(Animator), typeof(PlayRespawnAnim));
        doorBall.transform.SetParent(door.transform, false);
        doorBall.transform.localPosition = new Vector2(1, 1);
        var respawn = doorBall.GetComponent<PlayRespawnAnim>();
        respawn.anim = doorBall.GetComponent<Animator>();
        respawn.newBall = Make("NewBall");
        respawn.newBall.SetActive(false);
        var force = door.GetComponent<ForceAfterAnim>();
        force.RB = doorBall.GetComponent<Rigidbody2D>();
        Frame();

        doorBall.SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        // The door ball is parented at local (1, 1), yet a Boundary hit puts it at the door's
        // world position (5, 0, 0).
        Assert.Equal(new Vector3(5, 0, 0), doorBall.transform.position);
        AssertPrinted("DoorBall animates respawnBall from 0");

        force.AddForceToTheRight();
        // The push sets the ball's velocity to exactly (25, 0).
        Assert.Equal(new Vector2(25, 0), force.RB.velocity);

        doorBall.SendMessage("OnTriggerEnter2D", Trigger("DoorTrigger"));
        Frame();
        // A DoorTrigger hit removes the door ball by the next frame and activates the replacement
        // ball.
        Assert.True(doorBall == null);
        Assert.True(respawn.newBall.activeSelf);
    }
}
