using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : HostTest
{
    [Fact]
    public void LeavingALevel()
    {
        Level();
        var touchStates = new GameObject("TouchStates", typeof(TouchStates)).GetComponent<TouchStates>();
        touchStates.blackOverlay = new GameObject("Black", typeof(Image)).GetComponent<Image>();
        touchStates.blackOverlay.color = new Color(0, 0, 0, 0);
        touchStates.blackOverlay.gameObject.SetActive(false);
        touchStates.BTM = new GameObject("BTM", typeof(Image)).GetComponent<Image>();
        RectTransform btm = touchStates.BTM.rectTransform;
        btm.anchoredPosition = new Vector2(0, 200);
        new GameObject("confirmBTM", typeof(Button));
        Engine.Frame(1 / 60f);

        Input.SetKey(KeyCode.R, true);
        Engine.Play(0.3f);
        Input.SetKey(KeyCode.R, false);
        Assert.Equal(0, btm.anchoredPosition.y, 3);
        Engine.Play(3f);
        Assert.Equal(200, btm.anchoredPosition.y, 3);

        PlayerPrefs.SetString("firstTime", "false");
        Input.acceleration = new Vector3(1.5f, 0, 0);
        Engine.Frame(1 / 60f);
        Input.acceleration = Vector3.zero;
        Engine.Play(0.3f);
        Assert.Equal(0, btm.anchoredPosition.y, 3);

        Input.SetKey(KeyCode.Escape, true);
        Engine.Frame(1 / 60f);
        Assert.Contains("Application quits", Printed);
        Input.SetKey(KeyCode.Escape, false);

        Splash.Tap(GameObject.Find("confirmBTM"));
        Engine.Play(0.5f);
        Assert.True(touchStates.blackOverlay.gameObject.activeSelf);
        Assert.InRange(touchStates.blackOverlay.color.a, 0.05f, 0.95f);
        Assert.DoesNotContain("Scene loaded", Printed);
        Engine.Play(0.5f);
        Assert.Contains("Scene loaded: Splash", Printed);
    }

    [Fact]
    public void PressAndReleaseOnOneObjectClicksIt()
    {
        Level();
        new GameObject("TouchStates", typeof(TouchStates_02)).GetComponent<TouchStates_02>().doorSound = Clip("door");
        GameObject door = Make("DoorFront", new Vector3(1, 1, 0), typeof(BoxCollider), typeof(Animator));
        door.transform.localScale = new Vector3(2, 2, 1);
        Engine.Frame(1 / 60f);

        Touch(TouchPhase.Began, At(1.5f, 1.5f));
        Touch(TouchPhase.Ended, At(3, 3));
        Assert.DoesNotContain("OpenDoor", Printed);

        Touch(TouchPhase.Began, At(1.5f, 1.5f));
        Touch(TouchPhase.Ended, At(0.5f, 0.5f));
        Assert.Contains("DoorFront animates OpenDoor", Printed);
        Assert.Contains("SoundManager plays door", Printed);
    }

    [Fact]
    public void FingersDragTaggedObjects()
    {
        Level();
        var dragObject = GameObject.Find("DragObject").GetComponent<DragObject>();
        GameObject a = Make("A", new Vector3(-2, 0, 1), typeof(BoxCollider), typeof(Recorder));
        GameObject b = Make("B", new Vector3(2, 0, 2), typeof(BoxCollider), typeof(Recorder));
        GameObject c = Make("C", new Vector3(0, 3, 0), typeof(BoxCollider), typeof(Recorder));
        a.tag = b.tag = "DragObj";
        Engine.Frame(1 / 60f);

        Touch(TouchPhase.Began, At(-1.8f, 0.2f), At(2.1f, -0.1f), At(0, 3));
        Touch(TouchPhase.Moved, At(-0.8f, 1.2f), At(3.1f, 0.9f), At(0, 4));
        Assert.Equal(new Vector3(-1, 1, 1), a.transform.position);
        Assert.Equal(new Vector3(3, 1, 2), b.transform.position);
        Assert.Equal(new Vector3(0, 3, 0), c.transform.position);
        Touch(TouchPhase.Moved, At(-0.8f, 1.2f), At(3.1f, 0.9f), At(0, 4));
        Touch(TouchPhase.Ended, At(-0.8f, 1.2f), At(3.1f, 0.9f), At(0, 4));
        foreach (string message in new[] { "DragStarted", "IsGettingDragged", "StoppedGettingDragged", "DragStopped" })
        {
            Assert.Contains("A " + message, Printed);
            Assert.Contains("B " + message, Printed);
        }
        Assert.DoesNotContain("C Drag", Printed);

        Touch(TouchPhase.Began, At(-1, 1));
        Touch(TouchPhase.Moved, At(-0.5f, 1));
        Input.SetTouches(new Touch { position = At(0, 1), phase = TouchPhase.Moved });
        dragObject.CancelDrag();
        Assert.Equal(2, Count("A DragStopped"));
        Engine.Frame(1 / 60f);
        Assert.Equal(new Vector3(-0.5f, 1, 1), a.transform.position);
    }
}
