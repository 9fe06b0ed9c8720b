// Each test starts on an empty scene, plays the host's part and reads what the game prints.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from Engine.Reset and routes Console.Out into a buffer. Since both are shared
/// by the whole process, the assembly attribute runs tests one at a time.
/// </summary>
public abstract class HostTest : IDisposable
{
    /// <summary>
    /// Collects everything the game prints during one test; Printed, Count and the Assert helpers
    /// read it.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected HostTest()
    {
        // Reset runs before output is redirected, so only what the test itself causes reaches the
        // buffer.
        Engine.Reset();
        Console.SetOut(output);
    }

    protected string Printed => output.ToString();

    /// <summary>
    /// Splitting on the text gives one more piece than it has occurrences: "a-b-c" split on "-" is
    /// 3 pieces, so a count of 2.
    /// </summary>
    protected int Count(string text) => Printed.Split(text).Length - 1;

    protected void AssertPrinted(string text) => Assert.Contains(text, Printed);

    protected void AssertNotPrinted(string text) => Assert.DoesNotContain(text, Printed);

    /// <summary>
    /// One frame is 1/60 s, so sixty calls make one second of game time.
    /// </summary>
    protected static void Frame() => Engine.Frame(1 / 60f);

    protected static void Play(float seconds) => Engine.Play(seconds);

    /// <summary>As the event system does when the object is tapped.</summary>
    protected static void Select(GameObject selected) =>
        GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(selected);

    /// <summary>
    /// Puts back the writer saved at construction so later output does not land in a buffer that is
    /// no longer read.
    /// </summary>
    public void Dispose() => Console.SetOut(console);

    /// <summary>What every level holds; the camera shows 10 by 10 units on a 1000 by 1000 screen.</summary>
    protected static void Level()
    {
        Screen.SetResolution(1000, 1000, true);
        // The camera sits at z -10 looking at the origin, so world zero lands in the screen centre
        // of (500, 500).
        new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 0, -10);
        Add<CanvasScaler>("Canvas").referenceResolution = new Vector2(1000, 1000);
        new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
        new GameObject("DragObject", typeof(DragObject));
        var sounds = new GameObject("SoundManager", typeof(SoundManager), typeof(AudioSource), typeof(AudioSource));
        // GetComponentsInChildren includes the object itself, so both AudioSources added above
        // become efxSources.
        sounds.GetComponent<SoundManager>().efxSources = sounds.GetComponentsInChildren<AudioSource>();
    }

    protected static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.position = position;
        return go;
    }

    protected static GameObject Make(string name, params Type[] components) => Make(name, Vector3.zero, components);

    protected static T Add<T>(string name, Vector3 position, params Type[] components) where T : Component =>
        Make(name, position, components).AddComponent<T>();

    protected static T Add<T>(string name, params Type[] components) where T : Component => Add<T>(name, Vector3.zero, components);

    /// <summary>Made under an inactive rig, it wakes when the rig is activated.</summary>
    protected static GameObject Make(GameObject rig, string name, Vector3 position, params Type[] components)
    {
        // The object is parented before any component is added, so the components arrive while the
        // rig is still inactive.
        GameObject go = Make(name, position);
        go.transform.parent = rig.transform;
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>An object a finger can drag.</summary>
    protected static GameObject Draggable(string name, Vector3 position, params Type[] components)
    {
        GameObject go = Make(name, position, components);
        // Taps are matched against this collider and the DragObj tag; an object without them is
        // not picked up by a press.
        go.AddComponent<BoxCollider>();
        go.tag = "DragObj";
        return go;
    }

    protected static Image Black()
    {
        var black = Add<Image>("Black");
        // Alpha is 0, so the image starts fully clear.
        black.color = new Color(0, 0, 0, 0);
        return black;
    }

    protected static Collider2D Trigger(string name, string tag = "Untagged")
    {
        // World (9, 9) would be screen (1400, 1400), off the 1000 by 1000 screen, so no tap ever
        // hits a trigger. It carries both 2D and 3D colliders for tests that need either.
        GameObject trigger = Make(name, new Vector2(9, 9), typeof(BoxCollider2D), typeof(BoxCollider));
        trigger.tag = tag;
        return trigger.GetComponent<Collider2D>();
    }

    protected static BallBehaviour Ball(string name, Vector3 position, params Type[] components)
    {
        // Components passed in are added after the ball's own three, so GetComponent on them works
        // as soon as this returns.
        BallBehaviour ball = Make(name, position, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BallBehaviour)).GetComponent<BallBehaviour>();
        foreach (Type type in components) ball.gameObject.AddComponent(type);
        ball.RB = ball.GetComponent<Rigidbody2D>();
        ball.RB.velocity = new Vector2(0.1f, 0);
        ball.spawnTransform = Make("Spawn", new Vector2(-4, 4)).transform;
        // Tests that need a ball in play rely on this tag, the small sideways velocity and the
        // Spawn point at (-4, 4) that respawn tests assert.
        ball.tag = "Speler";
        return ball;
    }

    /// <summary>
    /// The sample count is 44100 per second: the default 0.01 s gives 441 samples and Clip("creak",
    /// 10) gives 441000.
    /// </summary>
    protected static AudioClip Clip(string name, float seconds = 0.01f) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

    /// <summary>The screen point over a world point.</summary>
    protected static Vector2 At(float x, float y) => new Vector2(500 + 100 * x, 500 + 100 * y);

    /// <summary>One frame with a finger at each point.</summary>
    protected static void Touch(TouchPhase phase, params Vector2[] points)
    {
        var touches = new Touch[points.Length];
        for (int i = 0; i < points.Length; i++) touches[i] = new Touch { position = points[i], phase = phase };
        // Every finger in one call shares the same phase, and the touches are set before the frame
        // runs so the frame sees them.
        Input.SetTouches(touches);
        Frame();
    }


    protected static void Press(Vector2 from, Vector2 to)
    {
        Touch(TouchPhase.Began, from);
        Touch(TouchPhase.Moved, to);
    }

    protected static void Hold(Vector2 at, float seconds)
    {
        // The frame count is rounded: 0.1 s gives 6 frames and 1 s gives 60, with the finger held
        // still at one point.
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
    /// <summary>
    /// Each method runs when its object receives the message of that name and prints the object
    /// name first, as in "Phone DragStopped".
    /// </summary>
    void DragStarted() => print(name + " DragStarted");
    void IsGettingDragged() => print(name + " IsGettingDragged");
    void StoppedGettingDragged() => print(name + " StoppedGettingDragged");
    void DragStopped() => print(name + " DragStopped");
    void DieAnimation() => print(name + " DieAnimation");
    void Respawned() => print(name + " Respawned");
}
