using UnityEngine;
using Xunit;

public class FollowerTests : HostTest
{
    [Fact]
    public void ObjectsLinesAndScalesTrackOthers()
    {
        GameObject node = Make("Node", new Vector3(1, 2, 0));
        Make("Follower", Vector3.zero, typeof(FollowNode)).GetComponent<FollowNode>().followObj = node.transform;
        GameObject balk = Make("Balk", new Vector3(0, -0.5f, 0), typeof(BalkFollowYPos));
        Transform[] balken = { Make("Balk0", Vector3.zero).transform, Make("Balk1", Vector3.zero).transform, Make("Balk2", Vector3.zero).transform };
        balk.GetComponent<BalkFollowYPos>().balken = balken;
        var drop = Make("Drop", new Vector3(0, -5, 0), typeof(FollowYPosStatic), typeof(ScaleLinesBasedOnYpos)).GetComponent<ScaleLinesBasedOnYpos>();
        drop.FYPS = drop.GetComponent<FollowYPosStatic>();
        drop.FYPS.followObj = drop.transform;
        drop.druppel = Make("Druppel", Vector3.zero).transform;
        drop.druppelLine = Make("DruppelLine", Vector3.zero).transform;
        drop.balLine = Make("BalLine", Vector3.zero).transform;
        var lamp = Make("Lamp", new Vector3(0, 0.7f, 0), typeof(ScaleLight)).GetComponent<ScaleLight>();
        lamp.light = Make("Light", Vector3.zero).transform;
        GameObject rope = Make("Rope", Vector3.zero);
        rope.SetActive(false);
        var line = rope.AddComponent<LineRendererTest>();
        line.LR = rope.AddComponent<LineRenderer>();
        rope.AddComponent<SetRopeLayer>();
        line.nodeParent = node.transform;
        Transform end = Make("End", new Vector3(3, 3, 0)).transform;
        end.parent = node.transform;
        rope.SetActive(true);
        Engine.Play(0.1f);

        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("Follower").transform.position);
        Assert.Equal(0.4f * 2 + 0.44f, balken[2].localPosition.y, 4);
        Assert.Equal(2, drop.druppel.position.y, 4);
        Assert.Equal(11, drop.druppelLine.localScale.y, 4);
        Assert.Equal(110, drop.balLine.localScale.y, 4);
        Assert.Equal(1.5f, lamp.light.localScale.y, 4);
        lamp.transform.position = new Vector3(0, -2, 0);
        Engine.Frame(1 / 60f);
        Assert.Equal(0.326f, lamp.light.localScale.y, 4);
        Assert.Equal(9, line.LR.sortingOrder);
        Assert.Equal(2, line.LR.positionCount);
        end.position = new Vector3(4, 4, 0);
        Engine.Play(0.1f);
        Assert.Equal(new Vector3(4, 4, 0), line.LR.GetPosition(1));
    }

    [Fact]
    public void StillObjectTurnsBackToItsFirstRotation()
    {
        GameObject beam = Make("Beam", Vector3.zero, typeof(Rigidbody2D), typeof(SlowlyRotateBackToOriginal));
        Engine.Frame(1 / 60f);
        beam.transform.localEulerAngles = new Vector3(0, 0, 30);
        beam.GetComponent<Rigidbody2D>().angularVelocity = 5;
        Engine.Play(3f);
        Assert.Equal(30, beam.transform.localEulerAngles.z, 3);
        beam.GetComponent<Rigidbody2D>().angularVelocity = 0;
        Engine.Play(5f);
        Assert.Equal(0, beam.transform.localEulerAngles.z, 1);
    }
}
