/*
 * Checks small reactive components. These are followers that copy positions or scale with height,
 * a beam that turns back when still, and sound players with one-shot or repeat behaviour. Also
 * covered are a breakable rope and plank, and triggers that start animations, forces, motors and
 * sorting changes. Objects are built directly or with Hitter, wired to their targets and
 * stimulated with SendMessage and simulated time. Results are read from transforms, components and
 * printed log lines.
 */
using UnityEngine;
using Xunit;

public class ReactionTests : HostTest
{
    [Fact]
    public void ObjectsLinesAndScalesTrackOthers()
    {
        // The node at (1, 2) is both the follower's target and the rope's node parent.
        GameObject node = Make("Node", new Vector2(1, 2));
        Add<FollowNode>("Follower").followObj = node.transform;
        GameObject balk = Make("Balk", new Vector2(0, -0.5f), typeof(BalkFollowYPos));
        Transform[] balken = { Make("Balk0").transform, Make("Balk1").transform, Make("Balk2").transform };
        balk.GetComponent<BalkFollowYPos>().balken = balken;
        var drop = Add<ScaleLinesBasedOnYpos>("Drop", new Vector2(0, -5), typeof(FollowYPosStatic));
        drop.FYPS = drop.GetComponent<FollowYPosStatic>();
        drop.FYPS.followObj = drop.transform;
        drop.druppel = Make("Druppel").transform;
        drop.druppelLine = Make("DruppelLine").transform;
        drop.balLine = Make("BalLine").transform;
        var lamp = Add<ScaleLight>("Lamp", new Vector2(0, 0.7f));
        lamp.light = Make("Light").transform;
        GameObject rope = Make("Rope");
        // The rope stays inactive while its components and node end are added, so all of them are
        // in place when it is switched on.
        rope.SetActive(false);
        var line = rope.AddComponent<LineRendererTest>();
        line.LR = rope.AddComponent<LineRenderer>();
        rope.AddComponent<SetRopeLayer>();
        line.nodeParent = node.transform;
        Transform end = Make("End", new Vector2(3, 3)).transform;
        end.parent = node.transform;
        rope.SetActive(true);
        Play(0.1f);

        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("Follower").transform.position);
        // The third beam is expected at 0.4 × 2 + 0.44 = 1.24 in local y.
        Assert.Equal(0.4f * 2 + 0.44f, balken[2].localPosition.y, 4);
        // With the drop at y -5, its drip is expected at world y 2 and its lines scaled 11 and
        // 110, the second ten times the first.
        Assert.Equal(2, drop.druppel.position.y, 4);
        Assert.Equal(11, drop.druppelLine.localScale.y, 4);
        Assert.Equal(110, drop.balLine.localScale.y, 4);
        // With the lamp at y 0.7 the light scales to 1.5; moving the lamp to y -2 shrinks it to
        // 0.326 after one frame.
        Assert.Equal(1.5f, lamp.light.localScale.y, 4);
        lamp.transform.position = new Vector2(0, -2);
        Frame();
        Assert.Equal(0.326f, lamp.light.localScale.y, 4);
        // SetRopeLayer gives the line renderer sorting order 9.
        Assert.Equal(9, line.LR.sortingOrder);
        end.position = new Vector2(4, 4);
        Play(0.1f);
        // Moving the node's child end to (4, 4) shows up as the rope's second point within 0.1 s.
        Assert.Equal(new Vector3(4, 4, 0), line.LR.GetPosition(1));
    }

    [Fact]
    public void StillObjectTurnsBackToItsFirstRotation()
    {
        GameObject beam = Make("Beam", typeof(Rigidbody2D), typeof(SlowlyRotateBackToOriginal));
        Frame();
        beam.transform.localEulerAngles = new Vector3(0, 0, 30);
        // While the beam still spins, it keeps its 30 degree rotation for 3 s.
        beam.GetComponent<Rigidbody2D>().angularVelocity = 5;
        Play(3f);
        Assert.Equal(30, beam.transform.localEulerAngles.z, 3);
        beam.GetComponent<Rigidbody2D>().angularVelocity = 0;
        Play(5f);
        // Once still, it turns back to its first rotation of 0 within 5 s.
        Assert.Equal(0, beam.transform.localEulerAngles.z, 1);
        beam.transform.localEulerAngles = new Vector3(0, 0, -5);
        Play(1.1f);
        // Unity reports euler angles from 0 to 360, so a -5 degree tilt reads as 355; after 1.1 s
        // it must still read between 355 and 360.
        Assert.InRange(beam.transform.localEulerAngles.z, 355, 360);
    }

    static GameObject Hitter(string name, string tag = "Untagged")
    {
        // Both 2D and 3D colliders, plus a Rigidbody and an Animator, let one object be sent to 2D
        // and 3D trigger and collision handlers alike.
        GameObject hitter = Make(name, typeof(BoxCollider2D), typeof(BoxCollider), typeof(Rigidbody), typeof(Animator));
        hitter.tag = tag;
        return hitter;
    }

    [Fact]
    public void HitsPlayTheirSounds()
    {
        Level();
        Collider2D ball = Hitter("BallBig", "Speler").GetComponent<Collider2D>();
        var onCollision = Add<PlayAudioOnCollision>("Bumper");
        onCollision.thisClip = Clip("bump");
        var firstHit = Add<PlayAudioOnFirstHit>("Gong");
        firstHit.thisAudio = Clip("gong");
        var onTrigger = Add<PlayAudioOnTrigger>("Bell");
        onTrigger.thisClip = Clip("bell");
        var crank = Add<EnableCrankLoop>("Crank", typeof(AudioSource));
        crank.audioSource = crank.GetComponent<AudioSource>();
        crank.audioSource.clip = Clip("crank");
        Frame();

        // Two rounds 0.3 s apart: in the first round every clip plays, and in the second the
        // repeated hits stay silent.
        for (int i = 0; i < 2; i++)
        {
            onCollision.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
            firstHit.SendMessage("OnTriggerEnter2D", ball);
            Play(0.1f);
            onTrigger.SendMessage("OnTriggerEnter2D", ball);
            crank.SendMessage("OnTriggerEnter2D", ball);
            Play(0.2f);
        }
        // Each sound is heard once over both rounds; the gong plays only on its first hit, and the
        // crank loop starts once.
        Assert.Equal(1, Count("plays bump"));
        Assert.Equal(1, Count("plays gong"));
        Assert.Equal(1, Count("plays bell"));
        Assert.Equal(1, Count("Crank plays crank"));
        Play(0.5f);
        // 1.1 s after the first hits, the bumper and bell are expected to play again.
        onCollision.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
        onTrigger.SendMessage("OnTriggerEnter2D", ball);
        Assert.Equal(2, Count("plays bump"));
        Assert.Equal(2, Count("plays bell"));
    }

    [Fact]
    public void RopeAndPlankBreak()
    {
        Level();
        var bar = Add<LoaderLogic>("Loader");
        var triangle = Add<BreakAgainstTriangle>("Triangle");
        triangle.LL = bar;
        triangle.touwSound = Clip("snap");
        GameObject rope = Hitter("TouwDragger");
        var plank = Add<RemoveCollidersOnDragStopped>("Plank", typeof(SpringJoint), typeof(BoxCollider), typeof(BoxCollider2D));
        plank.SJ = plank.GetComponent<SpringJoint>();
        plank.box = plank.GetComponent<BoxCollider>();
        plank.box2D = plank.GetComponent<BoxCollider2D>();
        var joint = Add<JointBreak>("Joint");
        joint.dragPlankObject = plank;
        joint.audioClip = Clip("crack");
        Frame();

        // The rope's dragger hitting the triangle plays the snap clip, is removed within 0.3 s and
        // grows the loading bar to x scale 7.
        triangle.SendMessage("OnTriggerEnter2D", rope.GetComponent<Collider2D>());
        Play(0.3f);
        Assert.True(rope == null);
        Assert.Equal(7, bar.transform.localScale.x, 3);
        AssertPrinted("plays snap");

        plank.SendMessage("DragStopped");
        joint.SendMessage("OnJointBreak", 500f);
        AssertPrinted("plays crack");
        // This second drag stop comes after the joint break and its crack clip; the check after it
        // expects both plank colliders disabled.
        plank.SendMessage("DragStopped");
        Frame();
        Assert.False(plank.box.enabled || plank.box2D.enabled);
    }

    [Fact]
    public void TriggersAnimateAndMoveThings()
    {
        GameObject plank = Hitter("PlankParent");
        var onTrigger = Add<PlayAnimationOnTrigger>("Ramp");
        onTrigger.animationName = "PlankFall";
        var force = Add<ApplyForceOnCollision>("Spring");
        var levelEnd = Add<PlayLevelEnd>("Cart");
        levelEnd.anim = levelEnd.gameObject.AddComponent<Animator>();
        var thisAnim = Add<PlayThisAnim>("Lever", typeof(Animator));
        thisAnim.animName = "LeverDown";
        thisAnim.animBackNam = "LeverUp";
        var active = Add<ActiveOnCollision>("Crate", typeof(Rigidbody2D));
        var balk = Add<OpenBalkCollision>("Balk");
        balk.balkDefault = Make("BalkDefault");
        balk.balkOpen = Make("BalkOpen");
        GameObject leg = Hitter("FrontRightLegBone");
        var motor = Add<EnableMotor>("Wheel");
        motor.HJ = motor.gameObject.AddComponent<HingeJoint2D>();
        var zOrder = Add<ChangeZOrder>("Door", typeof(SpriteRenderer));
        zOrder.doorTrigger = Make("DoorTrigger");
        zOrder.doorTrigger.SetActive(false);
        Frame();

        onTrigger.SendMessage("OnTriggerEnter", plank.GetComponent<Collider>());
        AssertPrinted("PlankParent animates PlankFall");
        force.SendMessage("OnTriggerEnter", plank.GetComponent<Collider>());
        // The spring trigger adds 50 × one fixed step of upward velocity to the plank's Rigidbody.
        Assert.Equal(50 * Time.fixedDeltaTime, plank.GetComponent<Rigidbody>().velocity.y, 4);
        levelEnd.SendMessage("OnTriggerEnter2D", Hitter("BallBig2").GetComponent<Collider2D>());
        // BallBig2 entering the cart starts CartAnimation, and two PlayNow calls in a row play the
        // lever down, then back up.
        AssertPrinted("Cart animates CartAnimation");
        thisAnim.PlayNow();
        thisAnim.PlayNow();
        AssertPrinted("Lever animates LeverDown");
        AssertPrinted("Lever animates LeverUp");

        // The crate starts kinematic and is handed to physics when the leg bone hits it.
        Assert.True(active.GetComponent<Rigidbody2D>().isKinematic);
        active.SendMessage("OnCollisionEnter2D", new Collision2D(leg.GetComponent<Collider2D>()));
        Assert.False(active.GetComponent<Rigidbody2D>().isKinematic);
        // The leg entering the beam trigger hides the default beam, and leaving the trigger shows
        // it again.
        balk.SendMessage("OnTriggerEnter", leg.GetComponent<Collider>());
        Assert.False(balk.balkDefault.activeSelf);
        balk.SendMessage("OnTriggerExit", leg.GetComponent<Collider>());
        Assert.True(balk.balkDefault.activeSelf);

        motor.SendMessage("OnTriggerEnter2D", Hitter("Ball").GetComponent<Collider2D>());
        // A ball entering the wheel trigger switches the hinge motor on.
        Assert.True(motor.HJ.useMotor);
        zOrder.PutInFront();
        zOrder.EnableDoorTrigger();
        // PutInFront sets the door's sorting order to 80, and EnableDoorTrigger activates the door
        // trigger.
        Assert.Equal(80, zOrder.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.True(zOrder.doorTrigger.activeSelf);
    }
}
