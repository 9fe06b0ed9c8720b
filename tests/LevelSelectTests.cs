/*
 * Drives the level-select splash scene with taps, touch drags and simulated time, after seeding
 * saved progress in PlayerPrefs under "highestLevelId" and "seenEnding". Each test builds the
 * screen with Splash.Build, then checks the overlay, level states, list position, music volume and
 * printed log lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : HostTest
{
    [Theory]
    [InlineData(3, 2070)]
    [InlineData(6, 2740)]
    public void OpensOnSavedProgress(int progress, float listY)
    {
        PlayerPrefs.SetInt("highestLevelId", progress);
        TouchStates_Splash splash = Splash.Build();
        AudioSource music = RandomLevelSound.instance.musicSource;
        // Muting first lets the later check see the fade-in bring the volume back up to 1.
        music.volume = 0;
        LevelState[] levels = splash.content.GetComponentsInChildren<LevelState>();

        // Half a second in, the black overlay must be partly transparent; by 1.4 s in total it is
        // fully clear.
        Play(0.5f);
        Assert.InRange(splash.black.color.a, 0.05f, 0.95f);

        Play(0.9f);
        Assert.Equal(new Color(0, 0, 0, 0), splash.black.color);
        Assert.Equal(1, music.volume);

        Play(0.3f);
        AssertPrinted("Pulse animates WakeUpPulse");
        for (int id = 0; id < 7; id++)
        {
            Assert.Equal(id == progress ? "current" : id < progress ? "done" : "locked", Splash.State(levels[id]));
        }
        Assert.Equal(listY, splash.content.anchoredPosition.y);
    }

    [Fact]
    public void EndingShowsOnceAndFadesWhenTapped()
    {
        PlayerPrefs.SetInt("highestLevelId", 7);
        TouchStates_Splash splash = Splash.Build();
        Frame();
        // A saved progress of 7 shows the ending on the first frame and records "seenEnding" at
        // once, before any tap.
        Assert.True(splash.Ending.activeSelf);
        Assert.True(PlayerPrefs.HasKey("seenEnding"));

        GameObject ending = splash.Ending;
        Splash.Tap(ending);
        Play(0.3f);
        Assert.True(ending.GetComponent<CanvasGroup>().alpha < 0.5f);
        Play(0.2f);
        // Comparing with null uses Unity's overloaded equality, so this holds once the ending
        // object has been destroyed.
        Assert.True(ending == null);

        // After the reload the "seenEnding" key is still set, so the freshly built screen must
        // keep the ending hidden.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Splash");
        Frame();
        splash = Splash.Build();
        Frame();
        Assert.False(splash.Ending.activeSelf);
    }

    [Fact]
    public void ChoosingALevelLoadsIt()
    {
        TouchStates_Splash splash = Splash.Build();
        Play(1f);
        Splash.Tap(null);
        AssertNotPrinted("Scene loaded");

        Splash.Tap(GameObject.Find("Level_00"));
        AssertPrinted("plays interact_0");
        AssertPrinted("Scene loaded: Level_00");
        Play(1.1f);
        Assert.Equal(0, RandomLevelSound.instance.musicSource.volume);

        var loader = Add<LoadLevel>("Next");
        loader.levelName = "Level_04";
        loader.loadLevel();
        Frame();
        AssertPrinted("Scene loaded: Level_04");
    }

    [Fact]
    public void ResetPrefsDeletesProgress()
    {
        PlayerPrefs.SetInt("highestLevelId", 7);
        Splash.Build();
        Play(1f);
        Splash.Tap(GameObject.Find("ResetPrefs"));
        Assert.False(PlayerPrefs.HasKey("highestLevelId"));
        Assert.False(PlayerPrefs.HasKey("seenEnding"));
        AssertPrinted("plays interact_0");
        AssertPrinted("Scene loaded: Splash");
    }

    [Fact]
    public void DraggingScrollsTheListThatCoastsAndSpringsBack()
    {
        Screen.SetResolution(540, 960, true);
        TouchStates_Splash splash = Splash.Build();
        Play(1f);
        RectTransform content = splash.content;
        Select(content.gameObject);

        Drag(500, 520);
        // A 20 pixel upward drag (500 to 520) is expected to move the list by 40.
        Assert.Equal(40, content.anchoredPosition.y, 3);
        Input.SetTouches(new Touch { position = new Vector2(200, 520), phase = TouchPhase.Ended });
        Play(1.1f);
        // After release the list coasts on: 40^1.1 is about 57.84, which rounds to 58, so it ends
        // at 40 + 10 × 58 = 620.
        Assert.Equal(40 + 10 * Mathf.RoundToInt(Mathf.Pow(40, 1.1f)), content.anchoredPosition.y, 3);

        content.anchoredPosition = Vector2.zero;
        Drag(500, 450);
        // Dragging 50 pixels down from the start moves the list to -100, and within 0.35 s it must
        // spring back to 0.
        Assert.Equal(-100, content.anchoredPosition.y, 3);
        Input.SetTouches(new Touch { position = new Vector2(200, 450), phase = TouchPhase.Ended });
        Play(0.35f);
        Assert.Equal(0, content.anchoredPosition.y, 3);
    }

    static void Drag(float fromY, float toY)
    {
        Input.SetTouches(new Touch { position = new Vector2(200, fromY), phase = TouchPhase.Began });
        Frame();
        Input.SetTouches(new Touch { position = new Vector2(200, toY), phase = TouchPhase.Moved });
        Frame();
    }
}
