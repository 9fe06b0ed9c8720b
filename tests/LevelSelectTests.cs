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
