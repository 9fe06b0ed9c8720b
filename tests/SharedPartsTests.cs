using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SharedPartsTests : HostTest
{
    [Fact]
    public void SoundManagerPlaysEffects()
    {
        Level();
        Engine.Frame(1 / 60f);
        var second = new GameObject("SoundManager", typeof(SoundManager));
        SceneManager.LoadScene("Level_01");
        Engine.Frame(1 / 60f);
        Assert.True(second == null);
        SoundManager sounds = SoundManager.instance;
        Assert.True(sounds);

        sounds.PlaySingle(Clip("first", 2));
        sounds.PlaySingle(Clip("second", 2));
        Assert.Equal("first", sounds.efxSources[0].clip.name);
        Assert.Equal("second", sounds.efxSources[1].clip.name);
        sounds.PlaySingle(Clip("third"));
        Assert.DoesNotContain("third", Printed);
        Engine.Play(2.1f);

        for (int i = 0; i < 40; i++) sounds.PlayInteractSound();
        string[] taps = Printed.Split('\n').Where(line => line.Contains("plays interact_")).ToArray();
        Assert.Equal(40, taps.Length);
        for (int i = 1; i < taps.Length; i++) Assert.NotEqual(taps[i - 1], taps[i]);

        sounds.PlayBallGenericDeath();
        sounds.PlayBallRespawn();
        Assert.Contains("plays ball death_generic", Printed);
        Assert.Contains("plays ball respawn", Printed);
        BallBehaviour ball = Ball("Ball", new Vector3(1, 1, 0), typeof(Recorder));
        var wall = new Collision2D(Make("Wall", Vector3.zero, typeof(BoxCollider2D)).GetComponent<Collider2D>());
        ball.SendMessage("OnCollisionEnter2D", wall);
        Engine.Play(1f);
        ball.SendMessage("OnCollisionEnter2D", wall);
        Assert.Equal(1, Count("plays ball_impact_0"));
        Engine.Play(0.5f);
        ball.SendMessage("OnCollisionEnter2D", wall);
        Assert.Equal(2, Count("plays ball_impact_0"));
    }

    [Fact]
    public void ProgressBarScalesThroughItsStates()
    {
        var bar = new GameObject("Loader", typeof(LoaderLogic)).GetComponent<LoaderLogic>();
        bar.transform.localScale = new Vector3(0, 1, 1);
        Engine.Play(0.3f);
        Assert.Equal(1, bar.transform.localScale.x, 3);
        foreach (float x in new[] { 7f, 13, 20, 27, 33 })
        {
            bar.AddState();
            Engine.Play(0.1f);
            Assert.InRange(bar.transform.localScale.x, x - 6.9f, x - 0.1f);
            Engine.Play(0.15f);
            Assert.Equal(x, bar.transform.localScale.x, 3);
        }
        bar.DecreaseState();
        Engine.Play(0.25f);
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
        Assert.Equal(size, camera.GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void CursorHasItsHotSpotAtTheCentre()
    {
        var cursor = new GameObject("Cursor", typeof(CustomCursor)).GetComponent<CustomCursor>();
        cursor.cursorTexture = new Texture2D(32, 48) { name = "hand" };
        Engine.Frame(1 / 60f);
        Assert.Contains("Cursor shows hand at hot spot (16.00, 24.00)", Printed);
        cursor.SendMessage("OnMouseExit");
        Assert.Contains("Cursor set back", Printed);
    }

    [Fact]
    public void SpeedKeysSetTheTimeScale()
    {
        new GameObject("TimeScale", typeof(TimeScale));
        Input.inputString = "3";
        Engine.Frame(1 / 60f);
        Engine.Frame(1 / 60f);
        Assert.Equal(3, Time.timeScale);
        Input.inputString = "s";
        Engine.Frame(1 / 60f);
        Assert.Equal(0.2f, Time.timeScale);
    }

    [Fact]
    public void BallRespawnsAndEndsTheLevel()
    {
        Level();
        BallBehaviour ball = Ball("Ball", new Vector3(1, 1, 0), typeof(Recorder));
        ball.RB.velocity = new Vector2(3, 0);
        Engine.Play(1f);
        Assert.Equal(new Vector3(1, 1, 0), ball.transform.position);

        ball.SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);
        Assert.Equal(Vector2.zero, ball.RB.velocity);
        Assert.Contains("Ball Respawned", Printed);
        Assert.Contains("plays ball respawn", Printed);

        ball.transform.position = new Vector3(2, 2, 0);
        ball.RB.velocity = new Vector2(3, 0);
        ball.SendMessage("OnTriggerEnter2D", Trigger("Spikes", "DeathZone"));
        Assert.Contains("Ball DieAnimation", Printed);
        Assert.Contains("plays ball death_generic", Printed);
        Engine.Play(0.9f);
        Assert.Equal(new Vector3(2, 2, 0), ball.transform.position);
        Engine.Play(0.2f);
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);

        ball.transform.position = new Vector3(2, 2, 0);
        Engine.Play(0.9f);
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);

        ball.currentLevelId = 2;
        ball.win = Clip("win");
        ball.black = new GameObject("Black", typeof(Image)).GetComponent<Image>();
        ball.black.color = new Color(0, 0, 0, 0);
        var finish = new GameObject("Finish", typeof(SendNextLevel)).GetComponent<SendNextLevel>();
        finish.bb = ball;
        finish.NextLevel();
        Assert.Contains("SoundManager plays win", Printed);
        Engine.Play(2.1f);
        Assert.Equal(3, PlayerPrefs.GetInt("highestLevelId"));
        Assert.Equal(Color.black, ball.black.color);
        Assert.Contains("Scene loaded: Splash", Printed);
    }

    [Fact]
    public void DoorBallReplaysItsRespawnAndIsPushedRight()
    {
        Level();
        GameObject door = Make("Door", new Vector3(5, 0, 0), typeof(ForceAfterAnim));
        GameObject doorBall = Make("DoorBall", Vector3.zero, typeof(Rigidbody2D), typeof(Animator), typeof(PlayRespawnAnim));
        doorBall.transform.SetParent(door.transform, false);
        doorBall.transform.localPosition = new Vector3(1, 1, 0);
        var respawn = doorBall.GetComponent<PlayRespawnAnim>();
        respawn.anim = doorBall.GetComponent<Animator>();
        respawn.newBall = Make("NewBall", Vector3.zero);
        respawn.newBall.SetActive(false);
        var force = door.GetComponent<ForceAfterAnim>();
        force.RB = doorBall.GetComponent<Rigidbody2D>();
        Engine.Frame(1 / 60f);

        doorBall.SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        Assert.Equal(new Vector3(5, 0, 0), doorBall.transform.position);
        Assert.True(force.RB.isKinematic);
        Assert.Contains("DoorBall animates respawnBall from 0", Printed);

        force.AddForceToTheRight();
        Assert.False(force.RB.isKinematic);
        Assert.Equal(new Vector2(25, 0), force.RB.velocity);
        Assert.True(respawn.shouldRespawn);

        doorBall.SendMessage("OnTriggerEnter2D", Trigger("DoorTrigger"));
        Engine.Frame(1 / 60f);
        Assert.True(doorBall == null);
        Assert.True(respawn.newBall.activeSelf);
    }
}
