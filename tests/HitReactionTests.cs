using UnityEngine;
using Xunit;

public class HitReactionTests : HostTest
{
    static T Part<T>(string name) where T : Component => Make(name, Vector3.zero, typeof(T)).GetComponent<T>();

    static GameObject Hitter(string name, string tag = "Untagged")
    {
        GameObject hitter = Make(name, Vector3.zero, typeof(BoxCollider2D), typeof(BoxCollider), typeof(Rigidbody), typeof(Animator));
        hitter.tag = tag;
        return hitter;
    }

    [Fact]
    public void HitsPlayTheirSounds()
    {
        Level();
        Collider2D ball = Hitter("BallBig", "Speler").GetComponent<Collider2D>();
        var onCollision = Part<PlayAudioOnCollision>("Bumper");
        onCollision.thisClip = Clip("bump", 0.01f);
        var firstHit = Part<PlayAudioOnFirstHit>("Gong");
        firstHit.thisAudio = Clip("gong", 0.01f);
        var onTrigger = Part<PlayAudioOnTrigger>("Bell");
        onTrigger.thisClip = Clip("bell", 0.01f);
        var crank = Make("Crank", Vector3.zero, typeof(AudioSource), typeof(EnableCrankLoop)).GetComponent<EnableCrankLoop>();
        crank.audioSource = crank.GetComponent<AudioSource>();
        crank.audioSource.clip = Clip("crank", 0.01f);
        Engine.Frame(1 / 60f);

        for (int i = 0; i < 2; i++)
        {
            onCollision.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
            firstHit.SendMessage("OnTriggerEnter2D", ball);
            Engine.Play(0.1f);
            onTrigger.SendMessage("OnTriggerEnter2D", ball);
            crank.SendMessage("OnTriggerEnter2D", ball);
            Engine.Play(0.2f);
        }
        Assert.Equal(1, Count("plays bump"));
        Assert.Equal(1, Count("plays gong"));
        Assert.Equal(1, Count("plays bell"));
        Assert.Equal(1, Count("Crank plays crank"));
        Engine.Play(0.5f);
        onCollision.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
        onTrigger.SendMessage("OnTriggerEnter2D", ball);
        Assert.Equal(2, Count("plays bump"));
        Assert.Equal(2, Count("plays bell"));
    }

    [Fact]
    public void RopeAndPlankBreak()
    {
        Level();
        var bar = Part<LoaderLogic>("Loader");
        var triangle = Part<BreakAgainstTriangle>("Triangle");
        triangle.LL = bar;
        triangle.touwSound = Clip("snap", 0.01f);
        GameObject rope = Hitter("TouwDragger");
        var plank = Make("Plank", Vector3.zero, typeof(SpringJoint), typeof(BoxCollider), typeof(BoxCollider2D), typeof(RemoveCollidersOnDragStopped)).GetComponent<RemoveCollidersOnDragStopped>();
        plank.SJ = plank.GetComponent<SpringJoint>();
        plank.box = plank.GetComponent<BoxCollider>();
        plank.box2D = plank.GetComponent<BoxCollider2D>();
        var joint = Part<JointBreak>("Joint");
        joint.dragPlankObject = plank;
        joint.audioClip = Clip("crack", 0.01f);
        Engine.Frame(1 / 60f);

        triangle.SendMessage("OnTriggerEnter2D", rope.GetComponent<Collider2D>());
        Engine.Play(0.3f);
        Assert.True(rope == null);
        Assert.Equal(7, bar.transform.localScale.x, 3);
        Assert.Contains("plays snap", Printed);

        plank.SendMessage("DragStopped");
        Assert.True(plank.box.enabled);
        joint.SendMessage("OnJointBreak", 500f);
        Assert.Contains("plays crack", Printed);
        plank.SendMessage("DragStopped");
        Engine.Frame(1 / 60f);
        Assert.False(plank.box.enabled || plank.box2D.enabled);
        Assert.True(plank.GetComponent<SpringJoint>() == null);
    }

    [Fact]
    public void TriggersAnimateAndMoveThings()
    {
        GameObject plank = Hitter("PlankParent");
        var onTrigger = Part<PlayAnimationOnTrigger>("Ramp");
        onTrigger.animationName = "PlankFall";
        var force = Part<ApplyForceOnCollision>("Spring");
        var levelEnd = Part<PlayLevelEnd>("Cart");
        levelEnd.anim = levelEnd.gameObject.AddComponent<Animator>();
        var thisAnim = Make("Lever", Vector3.zero, typeof(Animator), typeof(PlayThisAnim)).GetComponent<PlayThisAnim>();
        thisAnim.animName = "LeverDown";
        thisAnim.animBackNam = "LeverUp";
        var active = Make("Crate", Vector3.zero, typeof(Rigidbody2D), typeof(ActiveOnCollision)).GetComponent<ActiveOnCollision>();
        var balk = Part<OpenBalkCollision>("Balk");
        balk.balkDefault = Make("BalkDefault", Vector3.zero);
        balk.balkOpen = Make("BalkOpen", Vector3.zero);
        GameObject leg = Hitter("FrontRightLegBone");
        var motor = Part<EnableMotor>("Wheel");
        motor.HJ = motor.gameObject.AddComponent<HingeJoint2D>();
        var zOrder = Make("Door", Vector3.zero, typeof(SpriteRenderer), typeof(ChangeZOrder)).GetComponent<ChangeZOrder>();
        zOrder.doorTrigger = Make("DoorTrigger", Vector3.zero);
        zOrder.doorTrigger.SetActive(false);
        Engine.Frame(1 / 60f);

        onTrigger.SendMessage("OnTriggerEnter", plank.GetComponent<Collider>());
        Assert.Contains("PlankParent animates PlankFall", Printed);
        force.SendMessage("OnTriggerEnter", plank.GetComponent<Collider>());
        Assert.Equal(50 * Time.fixedDeltaTime, plank.GetComponent<Rigidbody>().velocity.y, 4);
        levelEnd.SendMessage("OnTriggerEnter2D", Hitter("BallBig2").GetComponent<Collider2D>());
        Assert.Contains("Cart animates CartAnimation", Printed);
        thisAnim.PlayNow();
        thisAnim.PlayNow();
        Assert.Contains("Lever animates LeverDown", Printed);
        Assert.Contains("Lever animates LeverUp", Printed);

        Assert.True(active.GetComponent<Rigidbody2D>().isKinematic);
        active.SendMessage("OnCollisionEnter2D", new Collision2D(leg.GetComponent<Collider2D>()));
        Assert.False(active.GetComponent<Rigidbody2D>().isKinematic);
        balk.SendMessage("OnTriggerEnter", leg.GetComponent<Collider>());
        Assert.False(balk.balkDefault.activeSelf);
        Assert.True(balk.balkOpen.activeSelf);
        balk.SendMessage("OnTriggerExit", leg.GetComponent<Collider>());
        Assert.True(balk.balkDefault.activeSelf);
        Assert.False(balk.balkOpen.activeSelf);

        motor.SendMessage("OnTriggerEnter2D", leg.GetComponent<Collider2D>());
        Assert.False(motor.HJ.useMotor);
        motor.SendMessage("OnTriggerEnter2D", Hitter("Ball").GetComponent<Collider2D>());
        Assert.True(motor.HJ.useMotor);
        zOrder.PutInFront();
        zOrder.EnableDoorTrigger();
        Assert.Equal(80, zOrder.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.True(zOrder.doorTrigger.activeSelf);
    }
}
