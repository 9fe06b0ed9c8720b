// Plays the level select, Splash, on the engine stand-in. It lays out what the scene holds, plays
// three seconds, prints each level button's state, then taps the level named by the first argument
// (default: the current level) as the event system would, and plays on until the scene changes.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Splash
{
    public static void Main(string[] args)
    {
        TouchStates_Splash splash = Build();
        Engine.Play(3f);

        LevelState[] levels = splash.content.GetComponentsInChildren<LevelState>();
        foreach (LevelState level in levels)
        {
            Console.WriteLine($"{level.name}: {State(level)}");
        }

        string levelName = args.Length > 0 ? args[0] : levels.First(level => State(level) == "current").name;
        Console.WriteLine($"Tapping {levelName}");
        Tap(GameObject.Find(levelName));
        for (int frame = 0; frame < 600 && splash; frame++)
        {
            Engine.Frame(1 / 60f);
        }
        if (splash)
        {
            Console.WriteLine("No scene was loaded");
        }
    }

    /// <summary>Lays out what the Splash scene holds.</summary>
    public static TouchStates_Splash Build()
    {
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        var canvas = new GameObject("Canvas", typeof(CanvasScaler));
        canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);
        new GameObject("EventSystem", typeof(EventSystem));

        var sounds = new GameObject("SoundManager", typeof(SoundManager), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
        sounds.GetComponent<SoundManager>().efxSources = sounds.GetComponentsInChildren<AudioSource>();
        var music = new GameObject("Music", typeof(RandomLevelSound), typeof(AudioSource));
        music.GetComponent<RandomLevelSound>().musicSource = music.GetComponent<AudioSource>();
        music.GetComponent<RandomLevelSound>().clips = new[]
        {
            AudioClip.Create("Music_01", 44100 * 90, 2, 44100, false),
            AudioClip.Create("Music_02", 44100 * 75, 2, 44100, false),
        };

        var splash = new GameObject("TouchStates", typeof(TouchStates_Splash)).GetComponent<TouchStates_Splash>();
        GameObject content = UI("Content", canvas.transform, typeof(Button));
        content.tag = "DraggableVertical";
        splash.content = content.GetComponent<RectTransform>();
        splash._verticalScroll = new GameObject("VerticalScroll", typeof(VerticalScroll)).GetComponent<VerticalScroll>();
        splash._verticalScroll.scrollObject = splash.content;
        splash._verticalScroll.maxPos = 2740;
        splash.black = splash.blackOverlay = UI("Black", canvas.transform, typeof(Image)).GetComponent<Image>();
        splash.Ending = UI("Ending", canvas.transform, typeof(CanvasGroup), typeof(Image), typeof(Button));
        splash.Ending.SetActive(false);
        UI("ResetPrefs", canvas.transform, typeof(Button));

        for (int id = 0; id < 7; id++)
        {
            LevelState level = UI("Level_0" + id, content.transform, typeof(LevelState), typeof(Button)).GetComponent<LevelState>();
            level.levelId = id;
            level.levelIdText = UI("Text", level.transform, typeof(Text)).GetComponent<Text>();
            level.pulse = UI("Pulse", level.transform, typeof(Image), typeof(Animator)).GetComponent<Image>();
            level.circle = UI("Circle", level.transform, typeof(Image)).GetComponent<Image>();
        }
        return splash;
    }

    static GameObject UI(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>A level button is current while its pulse shows, done while it keeps its Button, else locked.</summary>
    public static string State(LevelState level)
    {
        return level.pulse.gameObject.activeSelf ? "current" : level.GetComponent<Button>() ? "done" : "locked";
    }

    /// <summary>Taps the object as the event system does: it is selected only while it has a Button.</summary>
    public static void Tap(GameObject target)
    {
        EventSystem events = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        events.SetSelectedGameObject(target && target.GetComponent<Button>() ? target : null);
        Input.SetTouches(new Touch { position = new Vector2(540, 960), phase = TouchPhase.Began });
        Engine.Frame(1 / 60f);
        Input.SetTouches(new Touch { position = new Vector2(540, 960), phase = TouchPhase.Ended });
        Engine.Frame(1 / 60f);
    }
}
