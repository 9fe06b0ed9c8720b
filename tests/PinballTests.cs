/*
 * Tests the pinball level: a flipper table with three hidden pieces, buttons that swing the
 * flipper and a rotating flipper, and a spinning cube that chooses which piece is in play. It also
 * covers a checkpoint with a loading bar, a finish trigger, and a drag spinner that wins another
 * level. Table builds the flipper and cube wiring that two tests share. Each test then adds its
 * own controllers and drives them with clicks, drags and sent physics messages.
 */
using UnityEngine;
using Xunit;

public class PinballTests : HostTest
{
    /// <summary>
    /// Builds the flipper with its hinge, two spawn points, speed zone, block and inside-cube
    /// colliders. It adds three inactive pieces: index 1 is named "Square" and the others "Ball",
    /// each tagged "Speler" and moving right at one unit per second.
    /// </summary>
    static FlipperLogic Table()
    {
        var flipper = Add<FlipperLogic>("Flipper");
        flipper.HJ = Add<HingeJoint2D>("Hinge");
        flipper.spawnPoint = Make("Spawn", new Vector2(0, 4)).transform;
        flipper.spawnPoint2 = Make("Spawn2", new Vector2(3, 4)).transform;
        flipper.speedZone = Add<PolygonCollider2D>("SpeedZone");
        flipper.Block = Make("Block");
        var cube = flipper._insideCubeLogic = Add<InsideCubeLogic>("Cube");
        cube.colliders = new[] { Add<PolygonCollider2D>("Wall") };
        cube.one = Add<BoxCollider2D>("One");
        cube.two = Add<BoxCollider2D>("Two");
        cube.newCol = Add<PolygonCollider2D>("NewCol");
        cube.speedZone = Add<PolygonCollider2D>("CubeSpeedZone");
        cube.inside = Add<PolygonCollider2D>("Inside");
        cube.spinnerParent = Make("SpinnerParent").transform;
        flipper.pieces = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var piece = Add<PiecesLogic>(i == 1 ? "Square" : "Ball", typeof(Rigidbody2D), typeof(CircleCollider2D));
            piece.RB = piece.GetComponent<Rigidbody2D>();
            piece.RB.velocity = Vector2.right;
            piece.collider = piece.GetComponent<Collider2D>();
            piece._flipperLogic = flipper;
            piece.dieParticle = Make("Sparks");
            piece.tag = "Speler";
            // The tests later find the pieces in play under "(Clone)" names, not these inactive
            // templates.
            piece.gameObject.SetActive(false);
            flipper.pieces[i] = piece.gameObject;
        }
        return flipper;
    }

    [Fact]
    public void ButtonsAndSpinningCubePickThePieces()
    {
        Level();
        var touchStates = Add<TouchStates_06>("TouchStates");
        FlipperLogic flipper = touchStates._flipperLogic = Table();
        touchStates.pinballsound1 = touchStates.pinballsound2 = Clip("ping");
        var rotate = touchStates._rotateFlipperLogic = Add<RotateFlipperLogic>("RotateFlipper");
        rotate.RB = Add<Rigidbody2D>("RotateFlipperBody");
        rotate.flipperAudio = new[] { Clip("flip"), Clip("flip"), Clip("flip") };
        var spinner = touchStates.SL = Add<SpinnerLogic>("Spinner");
        spinner.flipperLogic = flipper;
        spinner.KubusRB = Add<Rigidbody>("Kubus");
        spinner.spindCounterSounds = new[] { Clip("tick"), Clip("tick"), Clip("tick") };
        spinner.spinColliders = spinner.spinChangeColliders = new[] { Make("Collider0"), Make("Collider1") };
        spinner.changeBlocksBack = new[] { Make("Back0"), Make("Back1"), Make("Back2") };
        spinner.changeBlocksFront = new[] { Make("Front0"), Make("Front1"), Make("Front2") };
        var counter = Add<SpinCounter>("Counter");
        counter.SL = spinner;
        Make("FlipperBtn", new Vector2(-3, -4), typeof(BoxCollider));
        Make("RotateFlipperBtn", new Vector2(3, -4), typeof(BoxCollider));
        GameObject dragCube = Make("DragCube", typeof(UnityEngine.UI.Button));
        dragCube.tag = "DraggableVertical";
        Frame();

        Click(At(-3, -4));
        AssertPrinted("plays ping");
        // The flipper button drives the hinge motor at 250; once the flipper is at -20 degrees,
        // the next frame reverses it to -250.
        Assert.Equal(250, flipper.HJ.motor.motorSpeed);
        flipper.transform.localEulerAngles = new Vector3(0, 0, -20);
        Frame();
        Assert.Equal(-250, flipper.HJ.motor.motorSpeed);
        Click(At(3, -4));
        AssertPrinted("plays flip");
        // The right button sets the rotating flipper's angular velocity to 40.
        Assert.Equal(40, rotate.RB.angularVelocity);

        counter.SendMessage("OnTriggerEnter", Trigger("SpinChangerCollider").GetComponent<Collider>());
        // A spin change shows the first back block and the second front block, and hides the first
        // front block.
        Assert.True(spinner.changeBlocksBack[0].activeSelf && spinner.changeBlocksFront[1].activeSelf && !spinner.changeBlocksFront[0].activeSelf);
        Play(0.2f);
        // The ball crossing a boundary edge and the square hitting death spikes are both losses;
        // the spikes play the generic death clip.
        GameObject.Find("Ball(Clone)").SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        Frame();
        GameObject.Find("Square(Clone)").SendMessage("OnTriggerEnter2D", Trigger("Spikes", "DeathZone"));
        AssertPrinted("plays ball death_generic");
        Play(1.1f);
        AssertPrinted("plays ball respawn");
        // After the 1.1 s respawn, the square is in play and no ball is.
        Assert.True(GameObject.Find("Square(Clone)") && !GameObject.Find("Ball(Clone)"));

        Select(dragCube);
        Press(At(0, 0), At(0, -0.3f));
        // Dragging the vertically draggable cube downward must give the cube a negative x angular
        // velocity.
        Assert.True(spinner.KubusRB.angularVelocity.x < 0);
        Touch(TouchPhase.Ended, At(0, -0.3f));
        Play(0.6f);
        // After release the spinner reads 0 degrees at 0.6 s; after the cube's spin is halved, it
        // reads 180 a further 0.6 s on.
        Assert.Equal(0, spinner.transform.localEulerAngles.y, 1);
        spinner.KubusRB.angularVelocity /= 2;
        Play(0.6f);
        Assert.Equal(180, spinner.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void CubeCheckpointAndFinishEndTheLevel()
    {
        Level();
        FlipperLogic flipper = Table();
        InsideCubeLogic cube = flipper._insideCubeLogic;
        var bar = Add<LoaderLogic>("Loader");
        var checkpoint = Add<Level_06CheckPoint>("CheckPoint");
        checkpoint.FL = flipper;
        checkpoint.LL = bar;
        var finish = Add<FinishTrigger>("Finish");
        finish.ll = bar;
        finish.newCol = Make("FinishCol");
        finish.currentLevelId = 6;
        finish.win = Clip("win");
        finish.black = Black();
        Play(0.2f);
        var ball = GameObject.Find("Ball(Clone)").GetComponent<PiecesLogic>();

        cube.SendMessage("OnTriggerStay2D", ball.collider);
        Assert.False(cube.colliders[0].enabled);
        // While the ball stays inside the cube, the wall collider is switched off and the ball is
        // set moving straight up at 0.52.
        Assert.Equal(new Vector2(0, 0.52f), ball.RB.velocity);
        cube.SendMessage("OnTriggerExit2D", ball.collider);
        // Leaving the cube enables the replacement collider and the cube's speed zone.
        Assert.True(cube.newCol.enabled && cube.speedZone.enabled);

        checkpoint.SendMessage("OnTriggerEnter2D", ball.collider);
        ball.SendMessage("OnTriggerEnter2D", Trigger("Edge", "Boundary"));
        // Losing the ball after the checkpoint grows the loading bar to x scale 7 within 0.3 s,
        // re-enables the flipper's speed zone and hides the block.
        Play(0.3f);
        Assert.Equal(7, bar.transform.localScale.x, 3);
        // The ball is looked up again after the loss, so the finish is triggered by whichever ball
        // is in play then.
        ball = GameObject.Find("Ball(Clone)").GetComponent<PiecesLogic>();
        Assert.True(flipper.speedZone.enabled);
        Assert.False(flipper.Block.activeSelf);

        finish.SendMessage("OnTriggerEnter2D", ball.collider);
        AssertPrinted("plays win");
        Play(3.1f);
        // 3.1 s after the finish the bar reaches 13, and progress is saved as currentLevelId + 1,
        // here 7.
        Assert.Equal(13, bar.transform.localScale.x, 3);
        Assert.Equal(7, PlayerPrefs.GetInt("highestLevelId"));
        AssertPrinted("Scene loaded: Splash");
    }

    [Fact]
    public void SpinOfTwoAndAHalfWinsTheLevel()
    {
        Level();
        var spin = Draggable("Spinner", Vector3.zero, typeof(AddRotationAfterDrag)).GetComponent<AddRotationAfterDrag>();
        spin.rotCollider = Add<Rigidbody2D>("Wheel");
        spin.black = Black();
        spin.win = Clip("win");
        spin.currentLevelId = 5;
        Frame();
        // A short drag sets the wheel spinning; its speed must stay the same between 1 s and 1.1
        // s, without finishing the level.
        Drag(At(0, 0), At(0, 2));
        Play(1f);
        float turn = spin.rotCollider.angularVelocity;
        Play(0.1f);
        Assert.Equal(turn, spin.rotCollider.angularVelocity);
        AssertNotPrinted("level done");
        // A second, longer drag adds enough spin to print "level done"; progress 6, one past
        // currentLevelId 5, follows.
        Drag(At(0, 2), At(0, 5));
        AssertPrinted("level done");
        AssertPrinted("plays win");
        Play(3.6f);
        Assert.Equal(6, PlayerPrefs.GetInt("highestLevelId"));
        AssertPrinted("Scene loaded: Splash");
    }
}
