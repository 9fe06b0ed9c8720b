using UnityEngine;
using Xunit;

public class MachineTests : HostTest
{
    [Fact]
    public void BubblesCarryTheBallAndPop()
    {
        Level();
        new GameObject("TouchStates", typeof(TouchStates_04)).GetComponent<TouchStates_04>().destroyBubbleSound = Clip("pop", 0.01f);
        var prefab = Make("Bubble", new Vector3(100, 0, 0), typeof(Animator), typeof(BubbleLogic)).GetComponent<BubbleLogic>();
        prefab._anim = prefab.GetComponent<Animator>();
        prefab.bubble = Make("Bubble", new Vector3(100, 0, 0), typeof(CircleCollider2D), typeof(SpriteRenderer));
        prefab.bubble.transform.parent = prefab.transform;
        Make("BubbleClick", new Vector3(100, 0, 0), typeof(BoxCollider)).transform.parent = prefab.bubble.transform;
        prefab.explosionParticle = Make("Explosion", new Vector3(100, 100, 0));
        var creator = Make("Creator", new Vector3(0, -3, 0), typeof(BubbleCollisionCreator)).GetComponent<BubbleCollisionCreator>();
        creator.bubblePrefab = prefab.gameObject;
        creator.createBubble = Clip("blub", 0.01f);
        BallBehaviour ball = Ball("BallBig", new Vector3(-2, -3, 0), typeof(ExtraBallBehaviour_04));
        ball.GetComponent<ExtraBallBehaviour_04>().BH = ball;
        Engine.Frame(1 / 60f);

        foreach (string part in new[] { "topBubble", "middleBubble", "bottomBubble" })
        {
            Assert.DoesNotContain("plays blub", Printed);
            creator.SendMessage("OnTriggerEnter", Trigger(part).GetComponent<Collider>());
        }
        var first = GameObject.Find("Bubble(Clone)").GetComponent<BubbleLogic>();
        Assert.Contains("Bubble(Clone) sets GenerateBubble to True", Printed);
        Assert.Equal(new Vector3(0, -3, 0), first.transform.position);
        Engine.Play(5.1f);
        Assert.Equal(2, Count("plays blub"));
        creator.SendMessage("OnTriggerExit", Trigger("topBubble").GetComponent<Collider>());
        Engine.Play(5.1f);
        Assert.Equal(2, Count("plays blub"));

        ball.SendMessage("OnTriggerEnter2D", first.bubble.GetComponent<Collider2D>());
        Assert.True(ball.RB.isKinematic);
        Assert.False(ball.shouldRespawn);
        first.StartFloating();
        Engine.Play(1f);
        Assert.Equal(-1.5f, first.transform.position.y, 1);
        Assert.InRange(Vector3.Distance(ball.transform.position, first.transform.position), 0, 1);
        Engine.Play(8.2f);
        Assert.True(first == null);
        Assert.False(ball.RB.isKinematic);
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);

        var second = GameObject.Find("Bubble(Clone)").GetComponent<BubbleLogic>();
        Click(At(second.transform.position.x, second.transform.position.y));
        Assert.Contains("SoundManager plays pop", Printed);
        Engine.Play(0.2f);
        Assert.True(second == null);
    }

    [Fact]
    public void ZonesPushTheBall()
    {
        BallBehaviour ball = Ball("BallBig", Vector3.zero, typeof(ExtraBallBehaviour_04));
        var extra = ball.GetComponent<ExtraBallBehaviour_04>();
        extra.BH = ball;
        extra.middleCollider = Make("Middle", Vector3.zero);
        extra.topCollider = Make("Top", Vector3.zero);
        ball.SendMessage("OnTriggerEnter2D", Trigger("SpeedRight"));
        Assert.False(extra.middleCollider.activeSelf || extra.topCollider.activeSelf);
        ball.SendMessage("OnTriggerStay2D", Trigger("SpeedLeftZone"));
        ball.SendMessage("OnCollisionEnter2D", new Collision2D(Trigger("TriangleCol")));
        Assert.True(extra.middleCollider.activeSelf);
        Vector2 push = new Vector2(675 - 3.2f * 1.15f - 250 * 1.4f, -10 * 1.4f + 1.15f - 50 * 1.4f) * Time.fixedDeltaTime;
        Assert.Equal(new Vector2(0.1f, 0) + push, ball.RB.velocity);
        ball.SendMessage("OnTriggerEnter2D", Trigger("StopZone"));
        Engine.Play(2f);
        Assert.InRange(ball.RB.velocity.magnitude, 0, 0.01f);
        Assert.Equal(0.8f, ball.respawnTime);
        Assert.False(extra.inStopZone);
    }

    static float angle;

    /// <summary>The finger goes round the wheel's centre.</summary>
    static void Turn(float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            angle += 0.05f;
            Touch(TouchPhase.Moved, At(2 * (float)System.Math.Cos(angle), 2 * (float)System.Math.Sin(angle)));
        }
    }

    [Fact]
    public void TurningTheWheelAfterThePendulumsFallWinsTheLevel()
    {
        Level();
        var wheel = Draggable("WheelHandle", new Vector3(2, 0, 0), typeof(AudioSource), typeof(WheelDragLogic)).GetComponent<WheelDragLogic>();
        wheel.wheelSprite = Make("Wheel", Vector3.zero).transform;
        wheel.Pendelum = Make("Pendelum", Vector3.zero).transform;
        wheel.inverse = Make("Inverse", new Vector3(0, -21, 0)).transform;
        wheel.maan = Make("Maan", Vector3.zero).transform;
        wheel.zon = Make("Zon", Vector3.zero).transform;
        wheel.black = Black();
        wheel.win = Clip("win", 0.01f);
        wheel.advance3 = Clip("advance", 0.01f);
        wheel.inverseSound = Clip("inverse");
        wheel.wheelSource = wheel.GetComponent<AudioSource>();
        var weights = new PendelumCollision[3];
        for (int i = 0; i < 3; i++)
        {
            weights[i] = Make("Weight", new Vector3(i, -4, 0), typeof(HingeJoint2D), typeof(CircleCollider2D), typeof(PendelumCollision)).GetComponent<PendelumCollision>();
            weights[i].transform.parent = wheel.Pendelum;
            weights[i].WDL = wheel;
            weights[i].hitSound = Clip("hit", 0.01f);
        }
        var rim = Make("Rim", Vector3.zero, typeof(WheelCollision), typeof(ArcBounce));
        rim.GetComponent<WheelCollision>().WDL = rim.GetComponent<ArcBounce>().WDL = wheel;
        rim.GetComponent<WheelCollision>().errorSound = rim.GetComponent<ArcBounce>().errorSound = Clip("error", 0.01f);
        BallBehaviour ball = Ball("BallBig", new Vector3(5, 5, 0), typeof(ExtraBallBehaviour_04));
        Engine.Frame(1 / 60f);

        Press(At(2, 0), At(2, 0.1f));
        Turn(1);
        Assert.NotEqual(0, wheel.wheelSprite.eulerAngles.z);
        Assert.NotEqual(0, wheel.Pendelum.localPosition.x);
        rim.SendMessage("OnCollisionEnter2D", new Collision2D(weights[0].GetComponent<Collider2D>()));
        Assert.Equal(0, wheel.maxXpos);
        Assert.Equal(2, Count("plays error"));

        foreach (PendelumCollision weight in weights) weight.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
        Turn(0.1f);
        Assert.True(weights[0].GetComponent<HingeJoint2D>() == null && weights[2].GetComponent<CircleCollider2D>() == null);
        Assert.Contains("SoundManager plays advance", Printed);
        Assert.Equal(wheel.inverseSound, wheel.wheelSource.clip);
        Turn(10);
        Assert.Equal(5, PlayerPrefs.GetInt("highestLevelId"));
        Assert.Contains("Scene loaded: Splash", Printed);
    }
}
