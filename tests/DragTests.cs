/*
 * Tests for the drag-driven behaviours. Each test builds a scene with HostTest's helpers and wires
 * the component fields by hand. It then feeds touches frame by frame and checks positions, physics
 * and component state, or lines the game printed, while a drag is held and after it ends. Touches
 * go in as screen points from At, where world x or y maps to 500 + 100 times the value, so At(-3,
 * 0) is (200, 500). Press takes two frames, Hold takes Math.Round(seconds * 60) frames and Drag
 * takes three.
 */
using UnityEngine;
using Xunit;

public class DragTests : HostTest
{
    [Fact]
    public void DraggedThingsSnapBack()
    {
        // Level supplies the camera, the DragObject, the event system and the SoundManager that
        // every drag in these tests goes through.
        Level();
        GameObject original = Draggable("Original", new Vector2(-3, 0), typeof(PutDragObjectBackToOriginalPos));
        GameObject zero = Draggable("Zero", new Vector2(0, -2), typeof(PutDragObjectBackToZeroPos));
        // Holder sits at (0, -3) and Zero is its child, so Zero's expected world position after
        // its drag is the Holder's own position.
        zero.transform.parent = Make("Holder", new Vector2(0, -3)).transform;
        GameObject follow = Draggable("Follow", new Vector2(3, 0), typeof(PutDragOnFollowObj));
        // Target is placed at (4, 4), so the assertion after the drag expects Follow to end
        // exactly on its target rather than back at (3, 0).
        follow.GetComponent<PutDragOnFollowObj>().dragObj = Make("Target", new Vector2(4, 4)).transform;
        Frame();

        // Takes the finger from screen (200, 500) to (300, 700) and lifts it there; Original must
        // still end at its start of (-3, 0).
        Drag(At(-3, 0), At(-2, 2));
        Assert.Equal(new Vector3(-3, 0, 0), original.transform.position);
        Drag(At(0, -2), At(1, 1));
        Assert.Equal(new Vector3(0, -3, 0), zero.transform.position);
        Drag(At(3, 0), At(2, 2));
        Assert.Equal(new Vector3(4, 4, 0), follow.transform.position);
        // The printed log holds every drag's output, so this only checks that the sound was played
        // at least once across the three drags.
        AssertPrinted("plays interact_0");
    }

    [Fact]
    public void JointsAndGravityRestWhileDragging()
    {
        Level();
        var spring = Draggable("Spring", new Vector2(-3, 3), typeof(DisableSpringOnDrag)).GetComponent<DisableSpringOnDrag>();
        // SJ and RB are filled with components on separate objects named Joint and Body, so the
        // assertions read those objects' state.
        spring.SJ = Add<SpringJoint2D>("Joint");
        spring.RB = Add<Rigidbody2D>("Body");
        GameObject physics = Draggable("Physics", new Vector2(0, 3), typeof(Rigidbody), typeof(SpringJoint), typeof(StopPhysicsOnDrag));
        GameObject handle = Draggable("Handle", new Vector2(3, 3), typeof(DisableHingeOnDrag));
        var arm = Add<RotateTowards2D>("Arm", new Vector2(3, 0), typeof(HingeJoint2D), typeof(Rigidbody2D));
        arm.targetTransform = handle.transform;
        handle.GetComponent<DisableHingeOnDrag>().rotateObj = arm;
        var box = Draggable("Box", new Vector2(-3, -3), typeof(Rigidbody), typeof(DisableChildColliderOnDrag)).GetComponent<DisableChildColliderOnDrag>();
        box.childCol = Add<BoxCollider2D>("Lid");
        box.pickupSound = Clip("pickup");
        Frame();

        // While the press is still down, the joint is expected off and the body kinematic; lifting
        // the finger on the next line must restore both.
        Press(At(-3, 3), At(-3, 4));
        Assert.False(spring.SJ.enabled || !spring.RB.isKinematic);
        Touch(TouchPhase.Ended, At(-3, 4));
        Assert.True(spring.SJ.enabled && !spring.RB.isKinematic);
        Press(At(0, 3), At(0, 4));
        // The spring reads 0 only during the drag, and after release it is expected at 20 with
        // gravity on.
        Assert.Equal(0, physics.GetComponent<SpringJoint>().spring);
        Touch(TouchPhase.Ended, At(0, 4));
        Assert.True(physics.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(20, physics.GetComponent<SpringJoint>().spring);
        // The handle is pulled to world (1, 0), straight left of the Arm at (3, 0), so the
        // expected z angle of 180 is the direction from the arm to the handle.
        Press(At(3, 3), At(1, 0));
        // Three seconds is 180 frames, which gives the arm time to settle before its angle is
        // compared with zero decimal places of precision.
        Hold(At(1, 0), 3);
        Assert.False(arm.GetComponent<HingeJoint2D>().enabled);
        Assert.Equal(180, arm.transform.eulerAngles.z, 0);
        Touch(TouchPhase.Ended, At(1, 0));
        // On release the handle is expected back at its start of (3, 3) and the hinge enabled
        // again.
        Assert.Equal(new Vector3(3, 3, 0), handle.transform.position);
        Assert.True(arm.GetComponent<HingeJoint2D>().enabled);
        Press(At(-3, -3), At(-3, -2));
        // The lid collider turns trigger at the start of the drag and the pickup clip plays; the
        // check after release is on the box's own BoxCollider added by Draggable.
        Assert.True(box.childCol.isTrigger);
        AssertPrinted("plays pickup");
        Touch(TouchPhase.Ended, At(-3, -2));
        Assert.True(box.GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void FollowersAndBallRestWhileDragging()
    {
        Level();
        GameObject target = Make("Target", new Vector2(5, 2));
        var followY = Add<FollowYPos>("YFollower", typeof(SpringJoint));
        // Rail at (1, -1) becomes the parent while YFollower sits at world zero, so the follower
        // keeps its local offset under the rail.
        followY.transform.parent = Make("Rail", new Vector2(1, -1)).transform;
        followY.SJ = followY.GetComponent<SpringJoint>();
        Draggable("YHandle", new Vector2(-3, 0), typeof(EnableSJOnDragStopped)).GetComponent<EnableSJOnDragStopped>().fYpos = followY;
        var followX = Add<FollowXPos>("XFollower", new Vector2(0, -3));
        followX.SJ = Add<SpringJoint2D>("XJoint");
        Draggable("XHandle", new Vector2(3, 0), typeof(EnableLerpOnDrag)).GetComponent<EnableLerpOnDrag>().fYpos = followX;
        followY.followObj = followX.followObj = target.transform;
        followX.ballIsIn = true;
        // Both followers have shouldLerp cleared before play starts, and the test then asserts
        // exact positions.
        followY.shouldLerp = followX.shouldLerp = false;
        Play(0.1f);
        // Before any touch, 0.1 s of play is expected to set the follower's spring to 40.
        Assert.Equal(40, followY.SJ.spring);

        Press(At(-3, 0), At(-3, 1));
        Hold(At(-3, 1), 2);
        Assert.Equal(0, followY.SJ.spring);
        // The expected (1, 2) takes the Rail's x of 1 and the Target's y of 2.
        Assert.Equal(new Vector3(1, 2, 0), followY.transform.position);
        Touch(TouchPhase.Ended, At(-3, 1));
        Frame();
        // The extra Frame after the finger lifts is given before the spring is checked back at 40.
        Assert.Equal(40, followY.SJ.spring);
        Press(At(3, 0), At(3, 1));
        Hold(At(3, 1), 2);
        // The expected (5, -3) takes the Target's x of 5 and keeps XFollower's own y of -3.
        Assert.Equal(new Vector3(5, -3, 0), followX.transform.position);
        Touch(TouchPhase.Ended, At(3, 1));
        Frame();
        Assert.False(followX.SJ.enabled);
    }

    [Fact]
    public void BallRestsWhileItsPhoneIsDragged()
    {
        Level();
        GameObject world = Make("World");
        var phone = Draggable("Phone", Vector3.zero, typeof(EnableBallBehaviorOnDragStopped)).GetComponent<EnableBallBehaviorOnDragStopped>();
        // Phone is parented under World so the test can check that the ball ends up under World
        // once the drag stops.
        phone.transform.parent = world.transform;
        phone.BB = Ball("Ball", new Vector2(0, 0.2f));
        phone.BB.transform.parent = phone.transform;
        // RB and CC are taken from the ball built by Ball, so they point at the same components
        // that BB uses.
        phone.RB = phone.BB.RB;
        phone.CC = phone.BB.GetComponent<CircleCollider2D>();
        Frame();

        // During the press the ball's behaviour is expected off, its velocity zeroed and its
        // collider made a trigger.
        Press(At(0, 0), At(1, 1));
        Assert.False(phone.BB.enabled);
        Assert.Equal(Vector2.zero, phone.RB.velocity);
        Assert.True(phone.CC.isTrigger);
        // Release must reparent the ball to World, set gravityScale to 2 and re-enable it with
        // shouldRespawn on and its collider solid.
        Touch(TouchPhase.Ended, At(1, 1));
        Assert.Equal(world.transform, phone.BB.transform.parent);
        Assert.Equal(2, phone.RB.gravityScale);
        Assert.True(phone.BB.enabled && phone.BB.shouldRespawn && !phone.CC.isTrigger);
    }

    [Fact]
    public void DragStopsPastAHeight()
    {
        Level();
        // Recorder prints "High DragStopped" when the object receives that message, and the
        // assertions read that line.
        GameObject high = Draggable("High", new Vector2(-3, 0), typeof(StopFromDraggingHigh), typeof(Recorder));
        GameObject low = Draggable("Low", new Vector2(3, 0), typeof(StopFromDraggingLow), typeof(Recorder));
        var stopLow = low.GetComponent<StopFromDraggingLow>();
        stopLow.height = -2;
        stopLow.soundHeight = -1;
        stopLow.lowSOund = Clip("low", 0.1f);
        Frame();

        // The finger moves up to world y 1 and is held for 6 frames with no stop expected; moving
        // it on to y 2 must stop the drag.
        Press(At(-3, 0), At(-3, 1));
        Hold(At(-3, 1), 0.1f);
        AssertNotPrinted("High DragStopped");
        Hold(At(-3, 2), 0.1f);
        AssertPrinted("High DragStopped");
        Touch(TouchPhase.Ended, At(-3, 2));

        Press(At(3, 0), At(3, -1.5f));
        // The finger sits below soundHeight -1 for 6 frames, but the low clip must be counted
        // exactly once.
        Hold(At(3, -1.6f), 0.1f);
        Assert.Equal(1, Count("plays low"));
        AssertNotPrinted("Low DragStopped");
        // Going below height -2 to -2.5 is what stops the drag.
        Hold(At(3, -2.5f), 0.1f);
        AssertPrinted("Low DragStopped");
    }

    [Fact]
    public void FollowerStaysBetweenItsBounds()
    {
        // No Level is built here because nothing is touched; the follower only reacts to where the
        // Target is during play.
        GameObject target = Make("Target", new Vector2(0, 10));
        var follower = Make("Follower", new Vector2(2, 0), typeof(FollowYPosStatic), typeof(StopDragOnMaxAndMinY)).GetComponent<FollowYPosStatic>();
        follower.followObj = target.transform;
        var bounds = follower.GetComponent<StopDragOnMaxAndMinY>();
        bounds.FYPS = follower;
        bounds.maxYPos = 3;
        bounds.minYPos = -3;

        Play(1f);
        // After one second toward a target at y 10, the follower must have climbed to between 2.5
        // and maxYPos 3 and no further.
        Assert.InRange(follower.transform.position.y, 2.5f, 3);
        target.transform.position = new Vector2(0, 1);
        Play(3f);
        // With the target at y 1, inside the bounds, three seconds bring the follower exactly
        // there, and its x stays at 2.
        Assert.Equal(new Vector3(2, 1, 0), follower.transform.position);
        target.transform.position = new Vector2(0, -10);
        Play(1f);
        // The lower bound holds the same way: y must end between minYPos -3 and -2.5.
        Assert.InRange(follower.transform.position.y, -3, -2.5f);
    }

    [Fact]
    public void PullCordHooksToItsBottom()
    {
        Level();
        GameObject dragger = Draggable("Dragger", new Vector2(0, 1), typeof(TrekKoortLimits));
        GameObject cord = Make("Cord", new Vector2(0, 1), typeof(SpringJoint2D), typeof(Rigidbody2D), typeof(FollowYPosStatic));
        cord.GetComponent<FollowYPosStatic>().followObj = dragger.transform;
        var limits = dragger.GetComponent<TrekKoortLimits>();
        limits.trekKoort = cord.transform;
        limits.followyPos = cord.GetComponent<FollowYPosStatic>();
        limits.lowHeight = 0;
        limits.highHeight = 2;
        limits.lowObj = Add<Rigidbody2D>("Bottom", new Vector2(0, -4));
        Frame();

        // The finger is pulled from y 1 down to y -3, below lowHeight 0, then held for 60 frames.
        Press(At(0, 1), At(0, -3));
        Hold(At(0, -3), 1);
        // Once the finger is past the low height, the cord's joint is expected connected to the
        // Bottom body, with the follower's lerp turned off.
        Assert.Equal(limits.lowObj, cord.GetComponent<SpringJoint2D>().connectedBody);
        Assert.False(limits.followyPos.shouldLerp);
        Touch(TouchPhase.Ended, At(0, -3));
        Play(0.4f);
        // After release and 0.4 s of play, the cord and dragger must share one position.
        Assert.Equal(cord.transform.position, dragger.transform.position);
    }

    [Fact]
    public void HitStopsTheDrag()
    {
        GameObject dragger = Make("Dragger", typeof(Recorder));
        GameObject hand = Make("Hand", typeof(StopDragOnCollision));
        hand.GetComponent<StopDragOnCollision>().thisDragger = dragger;
        // The collision is delivered by SendMessage with a Collision2D built from the Wall's
        // collider, so no physics step or Level is needed.
        hand.SendMessage("OnCollisionEnter2D", new Collision2D(Make("Wall", typeof(BoxCollider2D)).GetComponent<Collider2D>()));
        // thisDragger carries a Recorder, so its receiving DragStopped shows up as this printed
        // line.
        AssertPrinted("Dragger DragStopped");
    }

    [Fact]
    public void PhoneBallRespawnsWhenDraggedOutOfBounds()
    {
        Level();
        GameObject phone = Draggable("Phone", Vector3.zero, typeof(ResetPhoneDragger), typeof(Recorder));
        GameObject ball = Make("Ball", new Vector2(0, 0.2f), typeof(Rigidbody2D), typeof(BallBehaviour), typeof(Recorder));
        ball.transform.parent = phone.transform;
        var reset = phone.GetComponent<ResetPhoneDragger>();
        reset.BB = ball.GetComponent<BallBehaviour>();
        reset.BB.RB = ball.GetComponent<Rigidbody2D>();
        reset.BB.spawnTransform = Make("Spawn", new Vector2(-4, 4)).transform;
        // The ball starts disabled, so only the out-of-bounds check can move it.
        reset.BB.enabled = false;
        // DO is found by the name Level gave the object, so Level must run before this line.
        reset.DO = GameObject.Find("DragObject").GetComponent<DragObject>();
        reset.maxX = reset.maxY = 2;
        reset.minX = reset.minY = -2;
        Frame();

        // World (1, 1) lies inside the -2 to 2 box on both axes, so no respawn is expected yet.
        Press(At(0, 0), At(1, 1));
        AssertNotPrinted("Ball Respawned");
        // World x 3 passes maxX 2, which must respawn the ball at its Spawn of (-4, 4) and stop
        // the phone's drag.
        Touch(TouchPhase.Moved, At(3, 1));
        AssertPrinted("Ball Respawned");
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);
        AssertPrinted("Phone DragStopped");
    }

    [Fact]
    public void DragSoundsLoopWhileMoving()
    {
        Level();
        GameObject crank = Draggable("Crank", Vector3.zero, typeof(AudioSource), typeof(PlaySoundOnDrag));
        var sound = crank.GetComponent<PlaySoundOnDrag>();
        sound.thisLoopSound = crank.GetComponent<AudioSource>();
        // A ten-second clip keeps the loop sound able to play through the whole test.
        sound.thisLoopSound.clip = Clip("creak", 10);
        sound.stopSound = Clip("clack");
        GameObject limb = Draggable("Limb", new Vector2(3, 0), typeof(PlaySoundOnLimbDrag));
        var limbSound = limb.GetComponent<PlaySoundOnLimbDrag>();
        limbSound.dragRight = Clip("right");
        limbSound.dragDown = Clip("down");
        Play(1.1f);

        // The loop sound must play while the finger moves; after 6 still frames it must stop.
        Press(At(0, 0), At(1, 0));
        AssertPrinted("plays interact_0");
        Assert.True(sound.thisLoopSound.isPlaying);
        Hold(At(1, 0), 0.1f);
        Assert.False(sound.thisLoopSound.isPlaying);
        Touch(TouchPhase.Moved, At(2, 0));
        // Moving again restarts the loop, so the creak line appears a second time.
        Assert.Equal(2, Count("Crank plays creak"));
        // Lifting the finger stops the loop and plays clack; a new press from (2, 0) starts it
        // again.
        Touch(TouchPhase.Ended, At(2, 0));
        Assert.False(sound.thisLoopSound.isPlaying);
        AssertPrinted("plays clack");
        Press(At(2, 0), At(1, 0));
        Assert.True(sound.thisLoopSound.isPlaying);

        // A horizontal move of the Limb plays "right" and the vertical move that follows plays
        // "down".
        Press(At(3, 0), At(2, 0));
        AssertPrinted("plays right");
        Touch(TouchPhase.Moved, At(2, 1));
        AssertPrinted("plays down");
    }

    [Fact]
    public void PuppetFollowsTheDragWithinItsLimits()
    {
        Level();
        // The whole rig stays inactive while its fields are set, so each component wakes with its
        // references already in place.
        var rig = new GameObject("Puppet");
        rig.SetActive(false);
        var dragHand = Make(rig, "Hand", new Vector2(3, 0), typeof(BoxCollider), typeof(DragHand)).GetComponent<DragHand>();
        dragHand.HandIk = Make(rig, "HandIK", Vector3.zero).transform;
        dragHand.MaxRot = 45;
        dragHand.rotSpeed = 10;
        var dragHead = Make(rig, "Head", Vector3.zero, typeof(BoxCollider), typeof(DragHead)).GetComponent<DragHead>();
        dragHead.dragHand = dragHand;
        dragHead.body = Make(rig, "Body", new Vector2(0, -2)).transform;
        dragHead.armIK = Make(rig, "ArmIK", new Vector2(1, -1)).transform;
        dragHead.leftArmRotation = Make(rig, "LeftArm", Vector3.zero).transform;
        dragHead.leftArmRotation.localEulerAngles = new Vector3(0, 0, 30);
        dragHead.rightArmRotation = Make(rig, "RightArm", Vector3.zero).transform;
        dragHead.rightArmMovement = Make(rig, "RightArmMovement", Vector3.zero).transform;
        dragHead.maxYPos = 2;
        dragHead.minYPos = -2;
        dragHead.armX = 1;
        dragHead.armY = 0.5f;
        // These objects are made with Make, not Draggable, so they are given the DragObj tag by
        // hand.
        dragHand.tag = dragHead.tag = "DragObj";
        Transform head = dragHead.transform;
        rig.SetActive(true);
        Frame();

        Press(At(0, 0), At(0, 1));
        // The finger is held at y 5 for 60 frames; the head must stop at 1.9, just under maxYPos
        // 2.
        Hold(At(0, 5), 1);
        Assert.Equal(new Vector3(0, 1.9f, 0), head.position);
        // The expected body y of -0.1 is its start of -2 plus the head's rise of 1.9.
        Assert.Equal(-0.1f, dragHead.body.position.y, 2);
        Assert.Equal(-0.9f, dragHead.armIK.localPosition.x, 2);
        Assert.Equal(9.5f, dragHand.HandIk.localEulerAngles.z, 2);
        Touch(TouchPhase.Ended, At(0, 5));

        Press(At(3, 0), At(2, 0));
        Hold(At(2, 0), 1);
        // Dragging the hand from x 2 across to x -2 must leave HandIk's angle at 44, just under
        // MaxRot 45.
        Hold(At(-2, 0), 1);
        Assert.Equal(44, dragHand.HandIk.localEulerAngles.z, 2);
    }
}
