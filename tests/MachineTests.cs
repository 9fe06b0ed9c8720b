/*
 * Exercises machine-level pieces: bubbles spawned by trigger parts that carry and release the
 * ball, force zones acting on the ball, and a wheel turned by a circling finger that frees
 * pendulum weights and wins the level. Objects are assembled and wired to each other by hand, then
 * driven by SendMessage calls standing for physics events, by clicks and touches, and by simulated
 * time.
 */
using UnityEngine;
using Xunit;

public class MachineTests : HostTest
{
    [Fact]
    public void BubblesCarryTheBallAndPop()
    {
        Level();
        Add<TouchStates_04>("TouchStates").destroyBubbleSound = Clip("pop");
        var prefab = Add<BubbleLogic>("Bubble", new Vector2(100, 0), typeof(Animator));
        prefab._anim = prefab.GetComponent<Animator>();
        prefab.bubble = Make("Bubble", new Vector2(100, 0), typeof(CircleCollider2D), typeof(SpriteRenderer));
        prefab.bubble.transform.parent = prefab.transform;
        Make("BubbleClick", new Vector2(100, 0), typeof(BoxCollider)).transform.parent = prefab.bubble.transform;
        prefab.explosionParticle = Make("Explosion", new Vector2(100, 100));
        var creator = Add<BubbleCollisionCreator>("Creator", new Vector2(0, -3));
        creator.bubblePrefab = prefab.gameObject;
        creator.createBubble = Clip("blub");
        BallBehaviour ball = Ball("BallBig", new Vector2(-2, -3), typeof(ExtraBallBehaviour_04));
        ball.GetComponent<ExtraBallBehaviour_04>().BH = ball;
        Frame();

        // All three trigger parts must be entered before a bubble appears; none of the earlier
        // entries may play the "blub" clip.
        foreach (string part in new[] { "topBubble", "middleBubble", "bottomBubble" })
        {
            AssertNotPrinted("plays blub");
            creator.SendMessage("OnTriggerEnter", Trigger(part).GetComponent<Collider>());
        }
        var first = GameObject.Find("Bubble(Clone)").GetComponent<BubbleLogic>();
        AssertPrinted("Bubble(Clone) sets GenerateBubble to True");
        Play(5.1f);
        // With the parts still held, two bubbles are spawned within 5.1 s; after the top part is
        // left, no further bubble comes in the next 5.1 s.
        Assert.Equal(2, Count("plays blub"));
        creator.SendMessage("OnTriggerExit", Trigger("topBubble").GetComponent<Collider>());
        Play(5.1f);
        Assert.Equal(2, Count("plays blub"));

        ball.SendMessage("OnTriggerEnter2D", first.bubble.GetComponent<Collider2D>());
        // Entering a bubble makes the ball kinematic so it rides along with it.
        Assert.True(ball.RB.isKinematic);
        first.StartFloating();
        Play(1f);
        // One second of floating lifts the bubble from y -3 to about -1.5, with the ball kept
        // within one unit of it.
        Assert.Equal(-1.5f, first.transform.position.y, 1);
        Assert.InRange(Vector3.Distance(ball.transform.position, first.transform.position), 0, 1);
        Play(8.2f);
        Assert.True(first == null);
        // The bubble is gone after 8.2 s more, and the ball is left at (-4, 4, 0).
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);

        var second = GameObject.Find("Bubble(Clone)").GetComponent<BubbleLogic>();
        // Clicking the second bubble pops it, plays the clip set on TouchStates_04 and removes it
        // within 0.2 s.
        Click(At(second.transform.position.x, second.transform.position.y));
        AssertPrinted("plays pop");
        Play(0.2f);
        Assert.True(second == null);
    }

    [Fact]
    public void ZonesPushTheBall()
    {
        BallBehaviour ball = Ball("BallBig", Vector3.zero, typeof(ExtraBallBehaviour_04));
        var extra = ball.GetComponent<ExtraBallBehaviour_04>();
        extra.BH = ball;
        extra.middleCollider = Make("Middle");
        extra.topCollider = Make("Top");
        ball.SendMessage("OnTriggerEnter2D", Trigger("SpeedRight"));
        // Entering a SpeedRight zone turns off both of the ball's extra colliders.
        Assert.False(extra.middleCollider.activeSelf || extra.topCollider.activeSelf);
        ball.SendMessage("OnTriggerStay2D", Trigger("SpeedLeftZone"));
        ball.SendMessage("OnCollisionEnter2D", new Collision2D(Trigger("TriangleCol")));
        // Expected change from the two zones and the triangle hit: x = 675 - 3.68 - 350 = 321.32
        // and y = -14 + 1.15 - 70 = -82.85, scaled by one fixed time step and added to the
        // starting velocity (0.1, 0).
        Vector2 push = new Vector2(675 - 3.2f * 1.15f - 250 * 1.4f, -10 * 1.4f + 1.15f - 50 * 1.4f) * Time.fixedDeltaTime;
        Assert.Equal(new Vector2(0.1f, 0) + push, ball.RB.velocity);
        ball.SendMessage("OnTriggerEnter2D", Trigger("StopZone"));
        Play(2f);
        // A stop zone must bring the ball nearly to rest within 2 s.
        Assert.InRange(ball.RB.velocity.magnitude, 0, 0.01f);
    }

    /// <summary>
    /// Shared by every Turn call and never reset, so each call carries on round the circle from
    /// where the last one stopped.
    /// </summary>
    static float angle;

    /// <summary>The finger goes round the wheel's centre.</summary>
    static void Turn(float seconds)
    {
        // Sixty steps per simulated second, each 0.05 rad further round a circle of radius 2 about
        // the origin: Turn(1) sweeps 3 rad, Turn(10) 30 rad (almost five turns), and Turn(0.1)
        // takes six steps.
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
        var wheel = Draggable("WheelHandle", new Vector2(2, 0), typeof(AudioSource), typeof(WheelDragLogic)).GetComponent<WheelDragLogic>();
        wheel.wheelSprite = Make("Wheel").transform;
        wheel.Pendelum = Make("Pendelum").transform;
        wheel.inverse = Make("Inverse", new Vector2(0, -21)).transform;
        wheel.maan = Make("Maan").transform;
        wheel.zon = Make("Zon").transform;
        wheel.black = Black();
        wheel.win = Clip("win");
        wheel.advance3 = Clip("advance");
        wheel.inverseSound = Clip("inverse");
        wheel.wheelSource = wheel.GetComponent<AudioSource>();
        var weights = new PendelumCollision[3];
        for (int i = 0; i < 3; i++)
        {
            weights[i] = Add<PendelumCollision>("Weight", new Vector2(i, -4), typeof(HingeJoint2D), typeof(CircleCollider2D));
            weights[i].transform.parent = wheel.Pendelum;
            weights[i].WDL = wheel;
        }
        var rim = Make("Rim", typeof(WheelCollision), typeof(ArcBounce));
        rim.GetComponent<WheelCollision>().WDL = rim.GetComponent<ArcBounce>().WDL = wheel;
        rim.GetComponent<WheelCollision>().errorSound = rim.GetComponent<ArcBounce>().errorSound = Clip("error");
        BallBehaviour ball = Ball("BallBig", new Vector2(5, 5), typeof(ExtraBallBehaviour_04));
        Frame();

        // The press starts on the handle at (2, 0), the point on the circle where angle is 0.
        Press(At(2, 0), At(2, 0.1f));
        Turn(1);
        Assert.NotEqual(0, wheel.wheelSprite.eulerAngles.z);
        rim.SendMessage("OnCollisionEnter2D", new Collision2D(weights[0].GetComponent<Collider2D>()));
        // WheelCollision and ArcBounce both sit on the rim and each receives the sent message, so
        // the error clip is heard twice.
        Assert.Equal(2, Count("plays error"));

        // Once the ball has touched all three weights, a little more turning detaches them, plays
        // the advance clip and switches the wheel's source to the inverse sound.
        foreach (PendelumCollision weight in weights) weight.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
        Turn(0.1f);
        Assert.True(weights[0].GetComponent<HingeJoint2D>() == null && weights[2].GetComponent<CircleCollider2D>() == null);
        AssertPrinted("plays advance");
        Assert.Equal(wheel.inverseSound, wheel.wheelSource.clip);
        Turn(10);
        // Ten more seconds of turning win the level, saving progress 5 and returning to the splash
        // scene.
        Assert.Equal(5, PlayerPrefs.GetInt("highestLevelId"));
        AssertPrinted("Scene loaded: Splash");
    }
}
