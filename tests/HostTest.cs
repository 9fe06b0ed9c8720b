// Each test starts on an empty scene, plays the host's part and reads what the game prints.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected HostTest()
    {
        Engine.Reset();
        Console.SetOut(output);
    }

    protected string Printed => output.ToString();

    protected int Count(string text) => Printed.Split(text).Length - 1;

    public void Dispose() => Console.SetOut(console);

    /// <summary>What every level holds: a camera showing 10 by 10 units on a 1000 by 1000 screen, the
    /// canvas, the event system, DragObject and the SoundManager.</summary>
    protected static void Level()
    {
        Screen.SetResolution(1000, 1000, true);
        new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 0, -10);
        new GameObject("Canvas", typeof(CanvasScaler)).GetComponent<CanvasScaler>().referenceResolution = new Vector2(1000, 1000);
        new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
        new GameObject("DragObject", typeof(DragObject));
        var sounds = new GameObject("SoundManager", typeof(SoundManager), typeof(AudioSource), typeof(AudioSource));
        sounds.GetComponent<SoundManager>().efxSources = sounds.GetComponentsInChildren<AudioSource>();
    }

    protected static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.position = position;
        return go;
    }

    /// <summary>Made under an inactive rig, its components wake only when the rig is activated.</summary>
    protected static GameObject Make(GameObject rig, string name, Vector3 position, params Type[] components)
    {
        GameObject go = Make(name, position);
        go.transform.parent = rig.transform;
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>An object a finger can drag.</summary>
    protected static GameObject Draggable(string name, Vector3 position, params Type[] components)
    {
        GameObject go = Make(name, position, components);
        go.AddComponent<BoxCollider>();
        go.tag = "DragObj";
        return go;
    }

    protected static Image Black()
    {
        var black = new GameObject("Black", typeof(Image)).GetComponent<Image>();
        black.color = new Color(0, 0, 0, 0);
        return black;
    }

    protected static Collider2D Trigger(string name, string tag = "Untagged")
    {
        GameObject trigger = Make(name, new Vector3(9, 9, 0), typeof(BoxCollider2D), typeof(BoxCollider));
        trigger.tag = tag;
        return trigger.GetComponent<Collider2D>();
    }

    protected static BallBehaviour Ball(string name, Vector3 position, params System.Type[] components)
    {
        BallBehaviour ball = Make(name, position, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BallBehaviour)).GetComponent<BallBehaviour>();
        foreach (System.Type type in components) ball.gameObject.AddComponent(type);
        ball.RB = ball.GetComponent<Rigidbody2D>();
        ball.RB.velocity = new Vector2(0.1f, 0);
        ball.spawnTransform = Make("Spawn", new Vector3(-4, 4, 0)).transform;
        ball.tag = "Speler";
        return ball;
    }

    protected static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

    /// <summary>The screen point over a world point, with the camera of Level.</summary>
    protected static Vector2 At(float x, float y) => new Vector2(500 + 100 * x, 500 + 100 * y);

    /// <summary>One frame with a finger at each point, all in one phase.</summary>
    protected static void Touch(TouchPhase phase, params Vector2[] points)
    {
        var touches = new Touch[points.Length];
        for (int i = 0; i < points.Length; i++) touches[i] = new Touch { fingerId = i, position = points[i], phase = phase };
        Input.SetTouches(touches);
        Engine.Frame(1 / 60f);
    }

    /// <summary>A finger goes down on one point and moves to another, and stays there.</summary>
    protected static void Press(Vector2 from, Vector2 to)
    {
        Touch(TouchPhase.Began, from);
        Touch(TouchPhase.Moved, to);
    }

    protected static void Hold(Vector2 at, float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Touch(TouchPhase.Moved, at);
    }

    protected static void Click(Vector2 at)
    {
        Touch(TouchPhase.Began, at);
        Touch(TouchPhase.Ended, at);
    }

    protected static void Drag(Vector2 from, Vector2 to)
    {
        Press(from, to);
        Touch(TouchPhase.Ended, to);
    }
}

/// <summary>Prints the drag and ball messages its object receives.</summary>
public class Recorder : MonoBehaviour
{
    void DragStarted() => print(name + " DragStarted");
    void IsGettingDragged() => print(name + " IsGettingDragged");
    void StoppedGettingDragged() => print(name + " StoppedGettingDragged");
    void DragStopped() => print(name + " DragStopped");
    void DieAnimation() => print(name + " DieAnimation");
    void Respawned() => print(name + " Respawned");
}
