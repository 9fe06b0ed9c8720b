using UnityEngine;
using Xunit;

public class DragLimitTests : HostTest
{
    [Fact]
    public void DragStopsPastAHeight()
    {
        Level();
        GameObject high = Draggable("High", new Vector3(-3, 0, 0), typeof(StopFromDraggingHigh), typeof(Recorder));
        GameObject low = Draggable("Low", new Vector3(3, 0, 0), typeof(StopFromDraggingLow), typeof(Recorder));
        var stopLow = low.GetComponent<StopFromDraggingLow>();
        stopLow.height = -2;
        stopLow.soundHeight = -1;
        stopLow.lowSOund = Clip("low", 0.1f);
        Engine.Frame(1 / 60f);

        Press(At(-3, 0), At(-3, 1));
        Hold(At(-3, 1), 0.1f);
        Assert.DoesNotContain("High DragStopped", Printed);
        Hold(At(-3, 2), 0.1f);
        Assert.Contains("High DragStopped", Printed);
        Touch(TouchPhase.Ended, At(-3, 2));

        Press(At(3, 0), At(3, -1.5f));
        Hold(At(3, -1.6f), 0.1f);
        Assert.Equal(1, Count("SoundManager plays low"));
        Assert.DoesNotContain("Low DragStopped", Printed);
        Hold(At(3, -2.5f), 0.1f);
        Assert.Contains("Low DragStopped", Printed);
    }

    [Fact]
    public void FollowerStaysBetweenItsBounds()
    {
        GameObject target = Make("Target", new Vector3(0, 10, 0));
        var follower = Make("Follower", new Vector3(2, 0, 0), typeof(FollowYPosStatic), typeof(StopDragOnMaxAndMinY)).GetComponent<FollowYPosStatic>();
        follower.followObj = target.transform;
        var bounds = follower.GetComponent<StopDragOnMaxAndMinY>();
        bounds.FYPS = follower;
        bounds.maxYPos = 3;
        bounds.minYPos = -3;

        Engine.Play(1f);
        Assert.InRange(follower.transform.position.y, 2.5f, 3);
        target.transform.position = new Vector3(0, 1, 0);
        Engine.Play(3f);
        Assert.Equal(new Vector3(2, 1, 0), follower.transform.position);
        Assert.True(follower.shouldLerp);
        target.transform.position = new Vector3(0, -10, 0);
        Engine.Play(1f);
        Assert.InRange(follower.transform.position.y, -3, -2.5f);
    }

    [Fact]
    public void PullCordHooksToItsBottom()
    {
        Level();
        GameObject dragger = Draggable("Dragger", new Vector3(0, 1, 0), typeof(TrekKoortLimits));
        GameObject cord = Make("Cord", new Vector3(0, 1, 0), typeof(SpringJoint2D), typeof(Rigidbody2D), typeof(FollowYPosStatic));
        cord.GetComponent<FollowYPosStatic>().followObj = dragger.transform;
        var limits = dragger.GetComponent<TrekKoortLimits>();
        limits.trekKoort = cord.transform;
        limits.followyPos = cord.GetComponent<FollowYPosStatic>();
        limits.lowHeight = 0;
        limits.highHeight = 2;
        limits.lowObj = Make("Bottom", new Vector3(0, -4, 0), typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
        Engine.Frame(1 / 60f);

        Press(At(0, 1), At(0, -3));
        Assert.Equal(cord.GetComponent<Rigidbody2D>(), cord.GetComponent<SpringJoint2D>().connectedBody);
        Hold(At(0, -3), 1);
        Assert.Equal(limits.lowObj, cord.GetComponent<SpringJoint2D>().connectedBody);
        Assert.False(limits.followyPos.shouldLerp);
        Assert.InRange(cord.transform.position.y, -0.5f, 0);
        Touch(TouchPhase.Ended, At(0, -3));
        Engine.Play(0.4f);
        Assert.Equal(cord.transform.position, dragger.transform.position);
    }

    [Fact]
    public void HitStopsTheDrag()
    {
        GameObject dragger = Make("Dragger", Vector3.zero, typeof(Recorder));
        GameObject hand = Make("Hand", Vector3.zero, typeof(StopDragOnCollision));
        hand.GetComponent<StopDragOnCollision>().thisDragger = dragger;
        hand.SendMessage("OnCollisionEnter2D", new Collision2D(Make("Wall", Vector3.zero, typeof(BoxCollider2D)).GetComponent<Collider2D>()));
        Assert.Contains("Dragger DragStopped", Printed);
    }

    [Fact]
    public void PhoneBallRespawnsWhenDraggedOutOfBounds()
    {
        Level();
        GameObject phone = Draggable("Phone", Vector3.zero, typeof(ResetPhoneDragger), typeof(Recorder));
        GameObject ball = Make("Ball", new Vector3(0, 0.2f, 0), typeof(Rigidbody2D), typeof(BallBehaviour), typeof(Recorder));
        ball.transform.parent = phone.transform;
        var reset = phone.GetComponent<ResetPhoneDragger>();
        reset.BB = ball.GetComponent<BallBehaviour>();
        reset.BB.RB = ball.GetComponent<Rigidbody2D>();
        reset.BB.spawnTransform = Make("Spawn", new Vector3(-4, 4, 0)).transform;
        reset.BB.enabled = false;
        reset.DO = GameObject.Find("DragObject").GetComponent<DragObject>();
        reset.maxX = reset.maxY = 2;
        reset.minX = reset.minY = -2;
        Engine.Frame(1 / 60f);

        Press(At(0, 0), At(1, 1));
        Assert.DoesNotContain("Ball Respawned", Printed);
        Touch(TouchPhase.Moved, At(3, 1));
        Assert.Contains("Ball Respawned", Printed);
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);
        Assert.True(reset.BB.enabled);
        Assert.Contains("Phone DragStopped", Printed);
    }
}
