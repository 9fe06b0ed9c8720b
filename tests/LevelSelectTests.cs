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
        music.volume = 0;
        LevelState[] levels = splash.content.GetComponentsInChildren<LevelState>();

        Engine.Play(0.5f);
        Assert.InRange(splash.black.color.a, 0.05f, 0.95f);
        Assert.Equal(0, splash.content.anchoredPosition.y);

        Engine.Play(0.9f);
        Assert.Equal(new Color(0, 0, 0, 0), splash.black.color);
        Assert.Equal(1, music.volume);
        Assert.False(levels[progress].pulse.gameObject.activeSelf);

        Engine.Play(0.3f);
        Assert.Contains("Pulse animates WakeUpPulse", Printed);
        for (int id = 0; id < 7; id++)
        {
            Assert.Equal(id == progress ? "current" : id < progress ? "done" : "locked", Splash.State(levels[id]));
            Assert.Equal(id <= progress, (bool)levels[id].GetComponent<Button>());
        }
        Assert.Equal(listY, splash.content.anchoredPosition.y);
    }
}

public class LevelSelectTapTests : HostTest
{
    [Fact]
    public void EndingShowsOnceAndFadesWhenTapped()
    {
        PlayerPrefs.SetInt("highestLevelId", 7);
        TouchStates_Splash splash = Splash.Build();
        Engine.Frame(1 / 60f);
        Assert.True(splash.Ending.activeSelf);
        Assert.True(PlayerPrefs.HasKey("seenEnding"));

        GameObject ending = splash.Ending;
        Splash.Tap(ending);
        Engine.Play(0.2f);
        Assert.InRange(ending.GetComponent<CanvasGroup>().alpha, 0.05f, 0.95f);
        Engine.Play(0.3f);
        Assert.True(ending == null);

        UnityEngine.SceneManagement.SceneManager.LoadScene("Splash");
        Engine.Frame(1 / 60f);
        splash = Splash.Build();
        Engine.Frame(1 / 60f);
        Assert.False(splash.Ending.activeSelf);
    }

    [Fact]
    public void ChoosingALevelLoadsIt()
    {
        TouchStates_Splash splash = Splash.Build();
        Engine.Play(1f);
        Splash.Tap(null);
        Assert.DoesNotContain("Scene loaded", Printed);

        Splash.Tap(GameObject.Find("Level_00"));
        Assert.Contains("SoundManager plays interact_0", Printed);
        Assert.Contains("Scene loaded: Level_00", Printed);
        Engine.Play(1.1f);
        Assert.Equal(0, RandomLevelSound.instance.musicSource.volume);

        var loader = new GameObject("Next", typeof(LoadLevel)).GetComponent<LoadLevel>();
        loader.levelName = "Level_04";
        loader.loadLevel();
        Engine.Frame(1 / 60f);
        Assert.Contains("Scene loaded: Level_04", Printed);
    }

    [Fact]
    public void ResetPrefsDeletesProgress()
    {
        PlayerPrefs.SetInt("highestLevelId", 7);
        Splash.Build();
        Engine.Play(1f);
        Splash.Tap(GameObject.Find("ResetPrefs"));
        Assert.False(PlayerPrefs.HasKey("highestLevelId"));
        Assert.False(PlayerPrefs.HasKey("seenEnding"));
        Assert.Contains("SoundManager plays interact_0", Printed);
        Assert.Contains("Scene loaded: Splash", Printed);
    }

    [Fact]
    public void DraggingScrollsTheListThatCoastsAndSpringsBack()
    {
        Screen.SetResolution(540, 960, true);
        TouchStates_Splash splash = Splash.Build();
        Engine.Play(1f);
        RectTransform content = splash.content;
        GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(content.gameObject);

        Drag(500, 520);
        Assert.Equal(40, content.anchoredPosition.y, 3);
        Input.SetTouches(new Touch { position = new Vector2(200, 520), phase = TouchPhase.Ended });
        Engine.Play(1.1f);
        Assert.Equal(40 + 10 * Mathf.RoundToInt(Mathf.Pow(40, 1.1f)), content.anchoredPosition.y, 3);

        content.anchoredPosition = Vector2.zero;
        Drag(500, 450);
        Assert.Equal(-100, content.anchoredPosition.y, 3);
        Input.SetTouches(new Touch { position = new Vector2(200, 450), phase = TouchPhase.Ended });
        Engine.Play(0.35f);
        Assert.Equal(0, content.anchoredPosition.y, 3);
    }

    static void Drag(float fromY, float toY)
    {
        Input.SetTouches(new Touch { position = new Vector2(200, fromY), phase = TouchPhase.Began });
        Engine.Frame(1 / 60f);
        Input.SetTouches(new Touch { position = new Vector2(200, toY), phase = TouchPhase.Moved });
        Engine.Frame(1 / 60f);
    }
}
