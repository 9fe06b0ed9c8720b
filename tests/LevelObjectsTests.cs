using UnityEngine;
using Xunit;

public class LevelObjectsTests : HostTest
{
    static OnTurnTable TurnTable(BallBehaviour ball)
    {
        var turn = ball.GetComponent<OnTurnTable>();
        turn.RB = ball.RB;
        turn.BB = turn.BH = ball;
        turn.turnTable = Make("TurnTable", Vector3.zero).transform;
        return turn;
    }

    [Fact]
    public void NeedleSwitchesTheRecordAndTheCageToggles()
    {
        Level();
        new GameObject("TouchStates", typeof(TouchStates_03));
        BallBehaviour ball = Ball("BallBig", new Vector3(-3, 3, 0), typeof(OnTurnTable));
        OnTurnTable turn = TurnTable(ball);
        turn.turnTableBallPos = Make("BallPos", new Vector3(1, 0, 0)).transform;
        turn.turnTableBallPos.parent = turn.turnTable;
        turn.turnTableSource = Make("Record", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
        turn.needleTurnTableSource = Make("Needle", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
        turn.turnTableSource.clip = Clip("record", 60);
        turn.needleTurnTableSource.clip = Clip("music", 60);
        var needle = Make("Naald", new Vector3(3, 3, 0), typeof(BoxCollider), typeof(Animator), typeof(RotateNaald)).GetComponent<RotateNaald>();
        needle.onTurnTable = turn;
        needle.anim = needle.GetComponent<Animator>();
        needle.needleSound = Clip("scratch", 0.01f);
        var cage = Make("Kooi", new Vector3(3, -3, 0), typeof(BoxCollider), typeof(Animator), typeof(SwitchAnimBool)).GetComponent<SwitchAnimBool>();
        cage.sound1 = Clip("open", 0.01f);
        cage.sound2 = Clip("close", 0.01f);
        Engine.Frame(1 / 60f);

        ball.SendMessage("OnTriggerEnter2D", Trigger("turnTable"));
        Assert.Contains("Record plays record", Printed);
        Assert.False(ball.enabled);
        Engine.Play(1f);
        Assert.Equal(310, turn.turnTable.eulerAngles.z, 0);
        Assert.InRange(Vector3.Distance(ball.transform.position, turn.turnTableBallPos.position), 0, 0.3f);

        Click(At(3, 3));
        Engine.Play(0.3f);
        Assert.Contains("Naald sets Erop to True", Printed);
        Assert.Contains("Record pauses record", Printed);
        Assert.Contains("Needle plays music", Printed);
        Click(At(3, 3));
        Engine.Play(0.3f);
        Assert.Contains("Naald sets Erop to False", Printed);
        Assert.Contains("Record resumes record", Printed);
        Assert.Contains("Needle pauses music", Printed);
        Assert.Equal(2, Count("SoundManager plays scratch"));

        Click(At(3, -3));
        Engine.Play(0.1f);
        Click(At(3, -3));
        Assert.Contains("Kooi sets Played to True", Printed);
        Assert.Contains("SoundManager plays open", Printed);
        Assert.Contains("Kooi sets Played to False", Printed);
        Assert.Contains("SoundManager plays close", Printed);

        ball.SendMessage("OnCollisionEnter2D", new Collision2D(Trigger("Naald2d")));
        Assert.False(turn.onTurnTable);
        Assert.Equal(0.5f, ball.RB.gravityScale);
    }

    [Fact]
    public void PlugGlassAndBirdCarryTheBall()
    {
        Level();
        var touchStates = new GameObject("TouchStates", typeof(TouchStates_03)).GetComponent<TouchStates_03>();
        GameObject ballParent = Make("BallParent", Vector3.zero);
        BallBehaviour ball = Ball("BallBig", Vector3.zero, typeof(OnTurnTable), typeof(ResetToPhone));
        ball.transform.parent = ballParent.transform;
        OnTurnTable turn = TurnTable(ball);
        turn.TS = touchStates;
        turn.speedGO = Make("Speed", Vector3.zero);
        turn.vogelAnim = Make("Vogel", Vector3.zero, typeof(Animator)).GetComponent<Animator>();
        turn.birdEatSound = Clip("eat", 0.01f);
        turn.newSpawnPos = Make("GlassSpawn", new Vector3(2, 2, 0)).transform;
        GameObject glass = Make("Glass", new Vector3(1, -2, 0), typeof(SpringJoint2D), typeof(FollowXPos), typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(FallingGlass));
        turn.xPos = glass.GetComponent<FollowXPos>();
        turn.xPos.SJ = glass.GetComponent<SpringJoint2D>();
        turn.xPos.followObj = ball.transform;
        var dinner = Make("Bird", Vector3.zero, typeof(Animator), typeof(RespawnAfterDinner)).GetComponent<RespawnAfterDinner>();
        turn.respawnAfterDinner = dinner;
        dinner.BB = ball;
        dinner.newCollider = Make("NewPerch", Vector3.zero);
        dinner.newCollider.SetActive(false);
        dinner.oldCollider = Make("OldPerch", Vector3.zero);
        dinner.newSpawnPos = Make("DinnerSpawn", new Vector3(-2, -2, 0)).transform;
        dinner.PC = Make("Cage", Vector3.zero, typeof(PolygonCollider2D), typeof(Rigidbody2D)).GetComponent<PolygonCollider2D>();
        GameObject phone = Make("Phone", new Vector3(3, 0, 0), typeof(EnableBallBehaviorOnDragStopped), typeof(ResetPhoneDragger));
        var phonePlace = phone.GetComponent<EnableBallBehaviorOnDragStopped>();
        phonePlace.RB = ball.RB;
        phonePlace.BB = ball;
        phonePlace.CC = ball.GetComponent<CircleCollider2D>();
        phonePlace.originalPos = Make("PhoneHome", new Vector3(4, 0, 0)).transform;
        ball.GetComponent<ResetToPhone>().EB = phonePlace;
        var plug = Make("Plug", Vector3.zero, typeof(StekkerScript)).GetComponent<StekkerScript>();
        plug.ballParent = ballParent;
        plug.ballBig = ball.gameObject;
        plug.phonePlace = phonePlace;
        plug.resetPhoneDragger = phone.GetComponent<ResetPhoneDragger>();
        plug.onTurnTable = turn;
        plug.spawnSound = Clip("spawn", 0.01f);
        turn.stekkerScript = plug;
        Collider socket = Make("StekkerIngang", Vector3.zero, typeof(BoxCollider)).GetComponent<Collider>();
        ballParent.SetActive(false);
        Engine.Frame(1 / 60f);

        plug.SendMessage("OnTriggerEnter", socket);
        Assert.True(ballParent.activeSelf);
        Assert.False(ball.enabled);
        Assert.Equal(2, ball.RB.gravityScale);
        Assert.Contains("SoundManager plays spawn", Printed);
        plug.SendMessage("OnTriggerExit", socket);
        Engine.Frame(1 / 60f);
        Assert.False(ballParent.activeSelf);
        Assert.Equal(new Vector3(-4, 4, 0), ball.transform.position);
        Assert.Equal(new Vector3(4, 0, 0), phone.transform.position);

        plug.SendMessage("OnTriggerEnter", socket);
        ball.SendMessage("OnTriggerEnter2D", Trigger("glasTrigger"));
        Engine.Play(0.1f);
        Assert.True(touchStates.inGlas && turn.xPos.SJ.enabled);
        ball.SendMessage("OnTriggerExit2D", Trigger("glasTrigger"));
        Engine.Play(0.1f);
        Assert.False(touchStates.inGlas || turn.xPos.SJ.enabled);
        Assert.True(ball.enabled && plug.dontDeactivate);
        Assert.Equal(turn.newSpawnPos, ball.spawnTransform);

        ball.SendMessage("OnTriggerEnter2D", Trigger("foodTrigger"));
        Assert.False(ball.enabled || turn.speedGO.activeSelf);
        Assert.Contains("Vogel animates vogelEten", Printed);
        Assert.Contains("SoundManager plays eat", Printed);
        ball.SendMessage("OnTriggerEnter2D", Trigger("Spikes", "DeathZone"));
        Engine.Play(1.1f);
        Assert.Contains("Bird animates VogelTerugVanEten", Printed);
        Assert.Equal(new Vector3(-2, -2, 0), ball.transform.position);
        Assert.True(dinner.newCollider.activeSelf && dinner.PC.isTrigger);
        Assert.False(dinner.oldCollider.activeSelf || ball.shouldSendMessage);

        var falling = glass.GetComponent<FallingGlass>();
        falling.RB = glass.GetComponent<Rigidbody2D>();
        falling.pos = glass.transform;
        falling.ApplyForce();
        Assert.Equal(new Vector2(160, 50), falling.RB.velocity);
        Engine.Play(1.1f);
        Assert.True(falling.RB.isKinematic && glass.GetComponent<PolygonCollider2D>().isTrigger);
    }

    [Fact]
    public void HandCatchesAndThrowsTheBall()
    {
        Level();
        GameObject hand = Draggable("Hand", new Vector3(0, 2, 0), typeof(ReleaseBallAfterDrag));
        BallBehaviour ball = Ball("BallBig", new Vector3(-3, 0, 0), typeof(Animator), typeof(StayInHand));
        var stay = ball.GetComponent<StayInHand>();
        stay.followObj = hand.transform;
        stay.BH = ball;
        stay.RB = ball.RB;
        stay.CC = ball.GetComponent<CircleCollider2D>();
        stay.anim = ball.GetComponent<Animator>();
        var release = hand.GetComponent<ReleaseBallAfterDrag>();
        release._stayInHand = stay;
        release.releaseClip = Clip("whoosh", 0.01f);
        Collider2D finger = Trigger("VingerCol");
        Engine.Frame(1 / 60f);

        ball.SendMessage("OnTriggerEnter2D", finger);
        Assert.Contains("BallBig animates CatchBall", Printed);
        Assert.False(stay.CC.enabled || ball.enabled);
        Press(At(0, 2), At(0, -1.4f));
        Assert.Equal(new Vector3(0, -1.4f, 0), ball.transform.position);
        Touch(TouchPhase.Ended, At(0, -1.4f));
        Assert.Equal(new Vector2(-7, 17), ball.RB.velocity);
        Assert.Contains("BallBig animates ReleaseBall", Printed);
        Assert.Contains("SoundManager plays whoosh", Printed);
        Assert.True(ball.enabled);
        Engine.Play(0.5f);
        Assert.True(stay.CC.enabled && !stay.inHand);

        ball.SendMessage("OnTriggerEnter2D", finger);
        Assert.Equal(1, Count("animates CatchBall"));
        ball.SendMessage("Respawned");
        ball.SendMessage("OnTriggerEnter2D", finger);
        Assert.Equal(2, Count("animates CatchBall"));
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
        behaviour.respawnPoint = Make("Point", new Vector3(0, 3, 0)).transform;
        var send = square.GetComponent<SendDragToSquare>();
        send.square = behaviour;
        send.releaseClip = Clip("drop", 0.01f);
        var water = Make("Water", Vector3.zero, typeof(SubmergeSounds)).GetComponent<SubmergeSounds>();
        water.thisClip = Clip("splash", 0.01f);
        water.secondClip = Clip("plunge", 0.01f);
        GameObject hourglass = Make("Zandloper", Vector3.zero, typeof(Animator));
        var glass = Make("Glass", Vector3.zero, typeof(PlayAnimationOnCollision)).GetComponent<PlayAnimationOnCollision>();
        glass.transform.parent = hourglass.transform;
        glass.square = behaviour;
        square.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        Collider2D squareCollider = square.GetComponent<Collider2D>();
        Engine.Frame(1 / 60f);

        square.SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        Assert.Equal(new Vector3(0, 3, 0), square.transform.position);
        Assert.Contains("plays ball respawn", Printed);
        water.SendMessage("OnTriggerEnter2D", squareCollider);
        Engine.Play(0.2f);
        Assert.DoesNotContain("plays splash", Printed);
        water.SendMessage("OnTriggerEnter2D", squareCollider);
        Assert.Contains("SoundManager plays splash", Printed);
        Drag(At(0, 3), At(1, 3));
        Assert.Contains("SoundManager plays drop", Printed);
        square.SendMessage("OnTriggerEnter2D", Trigger("ReleaseCollider"));
        Assert.False(behaviour.SJ.enabled);
        Engine.Play(0.1f);
        water.SendMessage("OnTriggerEnter2D", squareCollider);
        Assert.Contains("SoundManager plays plunge", Printed);
        Engine.Play(0.8f);
        Assert.Equal(new Vector3(0, 3, 0), square.transform.position);
        Assert.True(behaviour.SJ.enabled);
        Assert.False(behaviour.hasBeenDragged);

        glass.SendMessage("OnCollisionEnter2D", new Collision2D(squareCollider));
        glass.SendMessage("OnCollisionEnter2D", new Collision2D(squareCollider));
        Assert.Equal(1, Count("Zandloper animates ballZandloper"));
        square.transform.position = new Vector3(2, 2, 0);
        square.SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        Engine.Play(1f);
        Assert.Equal(new Vector3(2, 2, 0), square.transform.position);
    }
}
