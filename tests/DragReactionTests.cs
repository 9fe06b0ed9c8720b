using UnityEngine;
using Xunit;

public class DragReactionTests : HostTest
{
    [Fact]
    public void DraggedThingsSnapBack()
    {
        Level();
        GameObject original = Draggable("Original", new Vector3(-3, 0, 0), typeof(PutDragObjectBackToOriginalPos));
        GameObject zero = Draggable("Zero", new Vector3(0, -2, 0), typeof(PutDragObjectBackToZeroPos));
        zero.transform.parent = Make("Holder", new Vector3(0, -3, 0)).transform;
        GameObject follow = Draggable("Follow", new Vector3(3, 0, 0), typeof(PutDragOnFollowObj));
        follow.GetComponent<PutDragOnFollowObj>().dragObj = Make("Target", new Vector3(4, 4, 0)).transform;
        Engine.Frame(1 / 60f);

        Drag(At(-3, 0), At(-2, 2));
        Assert.Equal(new Vector3(-3, 0, 0), original.transform.position);
        Drag(At(0, -2), At(1, 1));
        Assert.Equal(new Vector3(0, -3, 0), zero.transform.position);
        Drag(At(3, 0), At(2, 2));
        Assert.Equal(new Vector3(4, 4, 0), follow.transform.position);
        Assert.Contains("SoundManager plays interact_0", Printed);
    }

    [Fact]
    public void JointsAndGravityRestWhileDragging()
    {
        Level();
        GameObject spring = Draggable("Spring", new Vector3(-3, 3, 0), typeof(SpringJoint2D), typeof(Rigidbody2D), typeof(DisableSpringOnDrag));
        var disableSpring = spring.GetComponent<DisableSpringOnDrag>();
        disableSpring.SJ = spring.GetComponent<SpringJoint2D>();
        disableSpring.RB = spring.GetComponent<Rigidbody2D>();
        GameObject physics = Draggable("Physics", new Vector3(0, 3, 0), typeof(Rigidbody), typeof(SpringJoint), typeof(StopPhysicsOnDrag));
        GameObject handle = Draggable("Handle", new Vector3(3, 3, 0), typeof(DisableHingeOnDrag));
        GameObject arm = Make("Arm", new Vector3(3, 0, 0), typeof(HingeJoint2D), typeof(Rigidbody2D), typeof(RotateTowards2D));
        arm.GetComponent<RotateTowards2D>().targetTransform = handle.transform;
        handle.GetComponent<DisableHingeOnDrag>().rotateObj = arm.GetComponent<RotateTowards2D>();
        GameObject child = Draggable("Box", new Vector3(-3, -3, 0), typeof(Rigidbody), typeof(DisableChildColliderOnDrag));
        child.GetComponent<Rigidbody>().isKinematic = true;
        var childCollider = child.GetComponent<DisableChildColliderOnDrag>();
        childCollider.childCol = Make("Lid", Vector3.zero, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        childCollider.pickupSound = Clip("pickup", 0.1f);
        childCollider.fallSound = Clip("fall", 0.1f);
        Engine.Frame(1 / 60f);

        Press(At(-3, 3), At(-3, 4));
        Assert.False(disableSpring.SJ.enabled);
        Assert.True(disableSpring.RB.isKinematic);
        Touch(TouchPhase.Ended, At(-3, 4));
        Assert.True(disableSpring.SJ.enabled);
        Assert.False(disableSpring.RB.isKinematic);

        Press(At(0, 3), At(0, 4));
        Assert.False(physics.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(0, physics.GetComponent<SpringJoint>().spring);
        Touch(TouchPhase.Ended, At(0, 4));
        Assert.True(physics.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(20, physics.GetComponent<SpringJoint>().spring);

        Press(At(3, 3), At(1, 0));
        Hold(At(1, 0), 3);
        Assert.False(arm.GetComponent<HingeJoint2D>().enabled);
        Assert.True(arm.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(180, arm.transform.eulerAngles.z, 0);
        Touch(TouchPhase.Ended, At(1, 0));
        Assert.Equal(new Vector3(3, 3, 0), handle.transform.position);
        Assert.True(arm.GetComponent<HingeJoint2D>().enabled);
        Assert.False(arm.GetComponent<Rigidbody2D>().isKinematic);

        Press(At(-3, -3), At(-3, -2));
        Assert.True(childCollider.childCol.isTrigger);
        Assert.Contains("SoundManager plays pickup", Printed);
        Touch(TouchPhase.Ended, At(-3, -2));
        Assert.Contains("SoundManager plays fall", Printed);
        Assert.True(child.GetComponent<BoxCollider>().isTrigger);
        Assert.False(child.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void FollowersAndBallRestWhileDragging()
    {
        Level();
        GameObject target = Make("Target", new Vector3(5, 2, 0));
        GameObject yHandle = Draggable("YHandle", new Vector3(-3, 0, 0), typeof(EnableSJOnDragStopped));
        GameObject yFollower = Make("YFollower", new Vector3(0, 0, 0), typeof(SpringJoint), typeof(FollowYPos));
        yFollower.transform.parent = Make("Rail", new Vector3(1, -1, 0)).transform;
        var followY = yFollower.GetComponent<FollowYPos>();
        followY.SJ = yFollower.GetComponent<SpringJoint>();
        followY.followObj = target.transform;
        followY.shouldLerp = false;
        yHandle.GetComponent<EnableSJOnDragStopped>().fYpos = followY;
        GameObject xHandle = Draggable("XHandle", new Vector3(3, 0, 0), typeof(EnableLerpOnDrag));
        GameObject xFollower = Make("XFollower", new Vector3(0, -3, 0), typeof(SpringJoint2D), typeof(FollowXPos));
        var followX = xFollower.GetComponent<FollowXPos>();
        followX.SJ = xFollower.GetComponent<SpringJoint2D>();
        followX.followObj = target.transform;
        followX.ballIsIn = true;
        followX.shouldLerp = false;
        xHandle.GetComponent<EnableLerpOnDrag>().fYpos = followX;
        Engine.Play(0.1f);
        Assert.Equal(40, followY.SJ.spring);
        Assert.False(followX.SJ.enabled);

        Press(At(-3, 0), At(-3, 1));
        Hold(At(-3, 1), 2);
        Assert.Equal(0, followY.SJ.spring);
        Assert.Equal(new Vector3(1, 2, 0), yFollower.transform.position);
        Touch(TouchPhase.Ended, At(-3, 1));
        Engine.Frame(1 / 60f);
        Assert.Equal(40, followY.SJ.spring);

        Press(At(3, 0), At(3, 1));
        Hold(At(3, 1), 2);
        Assert.True(followX.SJ.enabled);
        Assert.Equal(new Vector3(5, -3, 0), xFollower.transform.position);
        Touch(TouchPhase.Ended, At(3, 1));
        Engine.Frame(1 / 60f);
        Assert.False(followX.SJ.enabled);
    }

    [Fact]
    public void BallRestsWhileItsPhoneIsDragged()
    {
        Level();
        GameObject world = Make("World", Vector3.zero);
        GameObject phone = Draggable("Phone", new Vector3(0, 0, 0), typeof(EnableBallBehaviorOnDragStopped));
        phone.transform.parent = world.transform;
        GameObject ball = Make("Ball", new Vector3(0, 0.2f, 0), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BallBehaviour));
        ball.transform.parent = phone.transform;
        var phonePlace = phone.GetComponent<EnableBallBehaviorOnDragStopped>();
        phonePlace.RB = ball.GetComponent<BallBehaviour>().RB = ball.GetComponent<Rigidbody2D>();
        phonePlace.BB = ball.GetComponent<BallBehaviour>();
        phonePlace.CC = ball.GetComponent<CircleCollider2D>();
        phonePlace.RB.velocity = new Vector2(1, 1);
        Engine.Frame(1 / 60f);

        Press(At(0, 0), At(1, 1));
        Assert.False(phonePlace.BB.enabled);
        Assert.Equal(0, phonePlace.RB.gravityScale);
        Assert.Equal(Vector2.zero, phonePlace.RB.velocity);
        Assert.True(phonePlace.CC.isTrigger);
        Touch(TouchPhase.Ended, At(1, 1));
        Assert.Equal(world.transform, ball.transform.parent);
        Assert.Equal(2, phonePlace.RB.gravityScale);
        Assert.True(phonePlace.BB.enabled && phonePlace.BB.shouldRespawn);
        Assert.False(phonePlace.CC.isTrigger);
    }
}
