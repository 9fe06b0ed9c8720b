/*
 * Tests for the level's ball-carrying objects: the turntable and needle, the cage, the plug, the
 * glass, the bird, the hand and the square. Each test wires scripts to each other and to a ball
 * from Ball. It fires trigger and collision messages directly with SendMessage, or drives touches,
 * and then checks animator calls, sounds, velocities and positions. The TurnTable helper wires
 * OnTurnTable to the ball and a fresh TurnTable object.
 */
using UnityEngine;
using Xunit;

public class LevelObjectsTests : HostTest
{
    static OnTurnTable TurnTable(BallBehaviour ball)
    {
        // Callers pass typeof(OnTurnTable) to Ball, so GetComponent here finds the component that
        // the following lines fill in.
        var turn = ball.GetComponent<OnTurnTable>();
        turn.RB = ball.RB;
        // BB and BH are both set to the same ball.
        turn.BB = turn.BH = ball;
        turn.turnTable = Make("TurnTable").transform;
        return turn;
    }

    [Fact]
    public void NeedleSwitchesTheRecordAndTheCageToggles()
    {
        Level();
        new GameObject("TouchStates", typeof(TouchStates_03));
        BallBehaviour ball = Ball("BallBig", new Vector2(-3, 3), typeof(OnTurnTable));
        OnTurnTable turn = TurnTable(ball);
        turn.turnTableBallPos = Make("BallPos", new Vector2(1, 0)).transform;
        // BallPos at (1, 0) is parented under the TurnTable, and the ball is expected to settle
        // within 0.3 units of it.
        turn.turnTableBallPos.parent = turn.turnTable;
        turn.turnTableSource = Add<AudioSource>("Record");
        turn.needleTurnTableSource = Add<AudioSource>("Needle");
        turn.turnTableSource.clip = Clip("record", 60);
        turn.needleTurnTableSource.clip = Clip("music", 60);
        var needle = Add<RotateNaald>("Naald", new Vector2(3, 3), typeof(BoxCollider), typeof(Animator));
        needle.onTurnTable = turn;
        needle.anim = needle.GetComponent<Animator>();
        needle.needleSound = Clip("scratch");
        var cage = Add<SwitchAnimBool>("Kooi", new Vector2(3, -3), typeof(BoxCollider), typeof(Animator));
        cage.sound1 = Clip("open");
        cage.sound2 = Clip("close");
        Frame();

        // Trigger names the collider "turnTable", and the ball receives it as an entered trigger.
        ball.SendMessage("OnTriggerEnter2D", Trigger("turnTable"));
        Play(1f);
        Assert.InRange(Vector3.Distance(ball.transform.position, turn.turnTableBallPos.position), 0, 0.3f);

        // The first click on the needle starts the music; a second click 0.3 s later pauses it.
        Click(At(3, 3));
        Play(0.3f);
        AssertPrinted("Needle plays music");
        Click(At(3, 3));
        Play(0.3f);
        AssertPrinted("Needle pauses music");

        Click(At(3, -3));
        Play(0.1f);
        // Clicking the cage twice, 0.1 s apart, sets Played to True and then to False.
        Click(At(3, -3));
        AssertPrinted("Kooi sets Played to True");
        AssertPrinted("Kooi sets Played to False");

    }

    [Fact]
    public void PlugGlassAndBirdCarryTheBall()
    {
        Level();
        var touchStates = Add<TouchStates_03>("TouchStates");
        GameObject ballParent = Make("BallParent");
        BallBehaviour ball = Ball("BallBig", Vector3.zero, typeof(OnTurnTable), typeof(ResetToPhone));
        ball.transform.parent = ballParent.transform;
        OnTurnTable turn = TurnTable(ball);
        turn.TS = touchStates;
        turn.speedGO = Make("Speed");
        turn.vogelAnim = Add<Animator>("Vogel");
        turn.newSpawnPos = Make("GlassSpawn").transform;
        var glass = Add<FallingGlass>("Glass", typeof(PolygonCollider2D));
        turn.xPos = Add<FollowXPos>("GlassFollower");
        turn.xPos.SJ = Add<SpringJoint2D>("GlassJoint");
        var dinner = turn.respawnAfterDinner = Add<RespawnAfterDinner>("Bird", typeof(Animator));
        dinner.BB = ball;
        dinner.newCollider = Make("NewPerch");
        dinner.oldCollider = Make("OldPerch");
        dinner.newSpawnPos = Make("DinnerSpawn", new Vector2(-2, -2)).transform;
        dinner.PC = Make("Cage", typeof(PolygonCollider2D), typeof(Rigidbody2D)).GetComponent<PolygonCollider2D>();
        var phone = Add<EnableBallBehaviorOnDragStopped>("Phone", typeof(ResetPhoneDragger));
        phone.RB = ball.RB;
        phone.BB = ball;
        phone.CC = ball.GetComponent<CircleCollider2D>();
        phone.originalPos = Make("PhoneHome", new Vector2(4, 0)).transform;
        ball.GetComponent<ResetToPhone>().EB = phone;
        var plug = turn.stekkerScript = Add<StekkerScript>("Plug");
        plug.ballParent = ballParent;
        plug.ballBig = ball.gameObject;
        plug.phonePlace = phone;
        plug.resetPhoneDragger = phone.GetComponent<ResetPhoneDragger>();
        plug.onTurnTable = turn;
        plug.spawnSound = Clip("spawn");
        Collider socket = Trigger("StekkerIngang").GetComponent<Collider>();
        // The ball's parent starts inactive; after the plug leaves the socket it must still be
        // inactive.
        ballParent.SetActive(false);
        Frame();

        // Entering the socket plays the spawn clip. Leaving it and letting a frame pass returns
        // the ball to Spawn at (-4, 4) and the phone to PhoneHome at (4, 0).
        plug.SendMessage("OnTriggerEnter", socket);
        AssertPrinted("plays spawn");
        plug.SendMessage("OnTriggerExit", socket);
        Frame();
        Assert.False(ballParent.activeSelf);
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);
        Assert.Equal(new Vector3(4, 0, 0), phone.transform.position);

        plug.SendMessage("OnTriggerEnter", socket);
        // Entering glasTrigger sets both inGlas and ballIsIn, and leaving it clears both.
        ball.SendMessage("OnTriggerEnter2D", Trigger("glasTrigger"));
        Assert.True(touchStates.inGlas && turn.xPos.ballIsIn);
        ball.SendMessage("OnTriggerExit2D", Trigger("glasTrigger"));
        Assert.False(touchStates.inGlas || turn.xPos.ballIsIn);
        // The food trigger must disable the ball, hide the speed object and start the Vogel eating
        // animation.
        ball.SendMessage("OnTriggerEnter2D", Trigger("foodTrigger"));
        Assert.False(ball.enabled || turn.speedGO.activeSelf);
        AssertPrinted("Vogel animates vogelEten");
        // The second argument to Trigger gives it the DeathZone tag; 1.1 s later the Bird returns,
        // the ball sits at DinnerSpawn (-2, -2) and the old perch is off.
        ball.SendMessage("OnTriggerEnter2D", Trigger("Spikes", "DeathZone"));
        Play(1.1f);
        AssertPrinted("Bird animates VogelTerugVanEten");
        Assert.Equal(new Vector3(-2, -2, 0), ball.transform.position);
        Assert.False(dinner.oldCollider.activeSelf || ball.shouldSendMessage);

        // The glass gets its body and pos only here, so ApplyForce is called directly once they
        // are set.
        glass.RB = glass.gameObject.AddComponent<Rigidbody2D>();
        glass.pos = Make("GlassTop", new Vector2(0, 1)).transform;
        glass.ApplyForce();
        // The push must give velocity (160, 50) with a negative spin; 1.1 s later the glass is
        // expected kinematic with a trigger collider.
        Assert.Equal(new Vector2(160, 50), glass.RB.velocity);
        Assert.True(glass.RB.angularVelocity < 0);
        Play(1.1f);
        Assert.True(glass.RB.isKinematic && glass.GetComponent<PolygonCollider2D>().isTrigger);
    }

    [Fact]
    public void HandCatchesAndThrowsTheBall()
    {
        Level();
        GameObject hand = Draggable("Hand", new Vector2(0, 2), typeof(ReleaseBallAfterDrag));
        BallBehaviour ball = Ball("BallBig", new Vector2(-3, 0), typeof(Animator), typeof(StayInHand));
        var stay = ball.GetComponent<StayInHand>();
        stay.followObj = hand.transform;
        stay.BH = ball;
        stay.RB = ball.RB;
        stay.CC = ball.GetComponent<CircleCollider2D>();
        stay.anim = ball.GetComponent<Animator>();
        var release = hand.GetComponent<ReleaseBallAfterDrag>();
        release._stayInHand = stay;
        release.releaseClip = Clip("whoosh");
        Collider2D finger = Trigger("VingerCol");
        Frame();

        // Entering the finger's trigger makes the ball play CatchBall and turns off both its
        // collider and its behaviour.
        ball.SendMessage("OnTriggerEnter2D", finger);
        AssertPrinted("BallBig animates CatchBall");
        Assert.False(stay.CC.enabled || ball.enabled);
        // The hand is pressed from y 2 down to -1.4 and released, which must throw the ball at
        // (-7, 17) and play the whoosh clip.
        Press(At(0, 2), At(0, -1.4f));
        Touch(TouchPhase.Ended, At(0, -1.4f));
        Assert.Equal(new Vector2(-7, 17), ball.RB.velocity);
        AssertPrinted("plays whoosh");
        Play(0.5f);
        Assert.True(stay.CC.enabled && !stay.inHand);

        // A second catch is refused until the ball receives Respawned; after that it catches
        // again, bringing the count to 2.
        ball.SendMessage("OnTriggerEnter2D", finger);
        Assert.Equal(1, Count("animates CatchBall"));
        ball.SendMessage("Respawned");
        ball.SendMessage("OnTriggerEnter2D", finger);
        Assert.Equal(2, Count("animates CatchBall"));
        // Dragging the hand upward from -1.4 to 3 this time must give a velocity of (-5, 0).
        Drag(At(0, -1.4f), At(0, 3));
        Assert.Equal(new Vector2(-5, 0), ball.RB.velocity);
    }

    [Fact]
    public void SquareRespawnsSplashesAndFillsTheHourglass()
    {
        Level();
        GameObject square = Draggable("Square", Vector3.zero, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(SquareBehaviour), typeof(SendDragToSquare));
        var behaviour = square.GetComponent<SquareBehaviour>();
        behaviour.SJ = square.GetComponent<SpringJoint2D>();
        behaviour.respawnPoint = Make("Point", new Vector2(0, 3)).transform;
        var send = square.GetComponent<SendDragToSquare>();
        send.square = behaviour;
        send.releaseClip = Clip("drop");
        var water = Add<SubmergeSounds>("Water");
        water.thisClip = Clip("splash");
        water.secondClip = Clip("plunge");
        var glass = Add<PlayAnimationOnCollision>("Glass");
        glass.transform.parent = Make("Zandloper", typeof(Animator)).transform;
        glass.square = behaviour;
        square.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        Collider2D squareCollider = square.GetComponent<Collider2D>();
        Frame();

        // A trigger tagged Boundary sends the square to the Point at (0, 3) and prints the respawn
        // sound.
        square.SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        Assert.Equal(new Vector3(0, 3, 0), square.transform.position);
        AssertPrinted("plays ball respawn");
        // The first entry into the water plays no splash even after 0.2 s; the second entry does.
        water.SendMessage("OnTriggerEnter2D", squareCollider);
        Play(0.2f);
        AssertNotPrinted("plays splash");
        water.SendMessage("OnTriggerEnter2D", squareCollider);
        AssertPrinted("plays splash");
        Drag(At(0, 3), At(1, 3));
        AssertPrinted("plays drop");
        // ReleaseCollider must disable the square's joint, after which the next water entry plays
        // the plunge clip.
        square.SendMessage("OnTriggerEnter2D", Trigger("ReleaseCollider"));
        Assert.False(behaviour.SJ.enabled);
        Play(0.1f);
        water.SendMessage("OnTriggerEnter2D", squareCollider);
        AssertPrinted("plays plunge");
        // 0.8 s later the square is back at (0, 3), so the respawn sound has played twice in all.
        Play(0.8f);
        Assert.Equal(new Vector3(0, 3, 0), square.transform.position);
        Assert.Equal(2, Count("plays ball respawn"));

        // Two collisions with the glass start the Zandloper animation only once.
        glass.SendMessage("OnCollisionEnter2D", new Collision2D(squareCollider));
        glass.SendMessage("OnCollisionEnter2D", new Collision2D(squareCollider));
        Assert.Equal(1, Count("Zandloper animates ballZandloper"));
        // After the glass is hit, a Boundary entry leaves the square at (2, 2) instead of sending
        // it back.
        square.transform.position = new Vector2(2, 2);
        square.SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        Play(1f);
        Assert.Equal(new Vector3(2, 2, 0), square.transform.position);
    }
}
