/*
 * Tests for whole level set-ups: the vase, the lamp and flower, the sun and the band aid. Each
 * test wires the level's scripts to objects made on the spot, then clicks, presses or sends
 * trigger messages. It checks time scale, saved prefs, scene loads, sounds, animator calls and
 * positions. Rigs are kept inactive until every field is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMechanicsTests : HostTest
{
    [Fact]
    public void VaseLevel()
    {
        Level();
        var touchStates = Add<TouchStates_00>("TouchStates");
        // Shake sits in front at z -1 and is scaled to 10 by 10, so it covers the whole view and
        // the first click lands on it.
        touchStates.Shake = Make("Shake", new Vector3(0, 0, -1), typeof(BoxCollider), typeof(CanvasGroup));
        touchStates.Shake.transform.localScale = new Vector3(10, 10, 1);
        touchStates.vaas = Add<Animator>("Vaas", new Vector2(2, -2));
        Make("VaseBtn", new Vector2(2, -2), typeof(BoxCollider));
        touchStates.finishPos = Make("Finish", new Vector2(2, -1)).transform;
        touchStates.black = Black();
        touchStates.flowerGrow = Clip("grow");
        touchStates.win = Clip("win");
        touchStates.ball = Ball("Ball", new Vector2(2, -2.5f));
        Add<MakeVaseClickable>("VaseTrigger").TS = touchStates;
        GameObject slider = new GameObject("Slider", typeof(RectTransform), typeof(Button));
        slider.tag = "DraggableHorizontal";
        Frame();
        // The level is expected to start with time stopped until that first click.
        Assert.Equal(0, Time.timeScale);

        Click(At(0, 0));
        Assert.Equal(1, Time.timeScale);
        Assert.True(PlayerPrefs.HasKey("firstTime"));
        Play(0.5f);
        // Compared with == rather than Assert.Null, so the check goes through the object's
        // equality operator instead of a plain reference test.
        Assert.True(touchStates.Shake == null);

        // The slider is selected the way the event system would select it; the tag and Button are
        // what make it selectable and draggable sideways.
        Select(slider);
        Press(At(0, 0), At(0.1f, 0));
        Touch(TouchPhase.Ended, At(0.1f, 0));
        // A finger move of 0.1 world units is 10 screen pixels, after which anchoredPosition x
        // must read 17.
        Assert.Equal(17, slider.GetComponent<RectTransform>().anchoredPosition.x, 3);
        Select(null);

        // Before the ball reaches the VaseTrigger, clicking the vase plays nothing.
        Click(At(2, -2));
        AssertNotPrinted("plays grow");
        // VaseTrigger is found by its name, and the ball's collider is delivered as if it had
        // entered the trigger.
        GameObject.Find("VaseTrigger").SendMessage("OnTriggerEnter2D", touchStates.ball.GetComponent<Collider2D>());
        Click(At(2, -2));
        AssertPrinted("plays grow");
        AssertPrinted("Vaas animates Vaas");
        Play(0.7f);
        // After 0.7 s the ball must rest on the Finish point at (2, -1), with the win clip played.
        Assert.Equal(new Vector3(2, -1, 0), touchStates.ball.transform.position);
        AssertPrinted("plays win");
        Play(2f);
        // Two seconds later the level is recorded as reached and the Splash scene is loaded.
        Assert.Equal(1, PlayerPrefs.GetInt("highestLevelId"));
        AssertPrinted("Scene loaded: Splash");
    }

    [Fact]
    public void LampSwitchLightsTheFlower()
    {
        Level();
        var touchStates = Add<TouchStates_Level01>("TouchStates");
        Make("Lamp_Knopje", new Vector2(3, -3), typeof(BoxCollider));
        touchStates.standingLampLight = Make("LampLight", new Vector2(0, -3), typeof(SpriteRenderer));
        touchStates.smoke = Make("Smoke");
        var lightCollider = touchStates.standingLampColliderScript = Add<CreateLightCollider>("LightCollider");
        lightCollider.polygonCollider2d = Add<PolygonCollider2D>("LightShape");
        lightCollider.hitPoints = new LightRaycast[3];
        for (int i = 0; i < 3; i++)
        {
            // Only the middle ray at x 0 is a BurnFlower; the cast below needs
            // GetComponent<LightRaycast> to have returned that BurnFlower.
            GameObject ray = Make("Ray" + i, new Vector2(i - 1, -3), i == 1 ? typeof(BurnFlower) : typeof(LightRaycast));
            ray.transform.parent = touchStates.standingLampLight.transform;
            lightCollider.hitPoints[i] = ray.GetComponent<LightRaycast>();
            lightCollider.hitPoints[i].ignoreMask = -1;
        }
        lightCollider.Cast_01 = lightCollider.Cast_02 = lightCollider.Cast_03 = touchStates.standingLampLight.transform;
        ((BurnFlower)lightCollider.hitPoints[1]).smoke = touchStates.smoke;
        var flower = Add<FlowerState>("Bloem", new Vector2(0, 2));
        flower.anim = Add<Animator>("Flower");
        flower.flowerGrowAudio = Add<AudioSource>("GrowSound");
        flower.flowerGrowAudio.clip = Clip("growing", 60);
        flower.advance_01 = Clip("advance");
        Transform petal = Make("Petal", new Vector2(0, 2), typeof(BoxCollider2D)).transform;
        petal.localScale = new Vector3(3, 1, 1);
        petal.parent = flower.transform;
        // Light and smoke start off and isOn starts false, so the first click on the switch turns
        // everything on.
        touchStates.standingLampLight.SetActive(false);
        touchStates.smoke.SetActive(false);
        lightCollider.isOn = false;
        Frame();

        Click(At(3, -3));
        AssertPrinted("plays L2_light switch_on");
        Play(0.3f);
        Assert.True(lightCollider.polygonCollider2d.enabled);
        // Once the light's collider is built, its sixth point must be (1, 1.5).
        Assert.Equal(new Vector2(1, 1.5f), lightCollider.polygonCollider2d.points[5]);
        AssertPrinted("Flower sets playSpeed to 0.5");
        // The advance clip plays once, even though the light stays on the flower for 0.3 s.
        Assert.Equal(1, Count("plays advance"));
        Assert.True(touchStates.smoke.activeSelf);

        // A second click, this time at world (0.173, -3), must switch the lamp off, hiding light
        // and smoke and disabling the collider.
        Click(At(0.173f, -3));
        Play(0.3f);
        AssertPrinted("plays L2_light switch_off");
        Assert.False(touchStates.standingLampLight.activeSelf || touchStates.smoke.activeSelf);
        Assert.False(lightCollider.polygonCollider2d.enabled);
    }

    [Fact]
    public void SunMovesWithinLimitsAndAdvancesTheBar()
    {
        Level();
        var rig = new GameObject("Sun");
        rig.SetActive(false);
        GameObject handle = Make(rig, "SunHandle", new Vector2(3, 2), typeof(BoxCollider), typeof(MoveSun));
        handle.tag = "DragObj";
        var sun = handle.GetComponent<MoveSun>();
        sun.sunObject = Make(rig, "SunObject", new Vector2(3, 2)).transform;
        sun.sunLight = Make(rig, "SunLight", Vector3.zero, typeof(BoxCollider2D)).GetComponent<Collider2D>();
        sun.doorBlackSprite = Make(rig, "DoorBlack", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        sun.LL = Make(rig, "Loader", Vector3.zero, typeof(LoaderLogic)).GetComponent<LoaderLogic>();
        sun.maxXPos = 4;
        sun.minXPos = -3;
        rig.SetActive(true);
        Frame();

        // The finger goes to x 6, past maxXPos 4, and is held for one second; the handle must stop
        // at 3.9.
        Press(At(3, 2), At(6, 2));
        Hold(At(6, 2), 1);
        Assert.Equal(3.9f, handle.transform.position.x, 3);
        // At x -2, inside the limits, the sun object follows exactly, the light collider's object
        // is deactivated and the loader bar's x scale reaches 7.
        Hold(At(-2, 2), 1);
        Assert.Equal(-2, sun.sunObject.position.x, 2);
        Assert.False(sun.sunLight.gameObject.activeSelf);
        Assert.Equal(7, sun.LL.transform.localScale.x, 3);
        Touch(TouchPhase.Ended, At(-2, 2));
        Play(0.6f);
        // After release the handle eases to -2.9 within 0.6 s while the bar keeps its scale of 7.
        Assert.Equal(-2.9f, handle.transform.position.x, 3);
        Assert.Equal(7, sun.LL.transform.localScale.x, 3);
    }

    [Fact]
    public void BandAidPeelsAndFalls()
    {
        Level();
        var rig = new GameObject("BandAid");
        rig.SetActive(false);
        GameObject handle = Make(rig, "BandAidHandle", new Vector2(0, 0), typeof(BoxCollider), typeof(BandAid), typeof(PutDragOnFollowObj));
        handle.tag = "DragObj";
        var bandAid = handle.GetComponent<BandAid>();
        bandAid.bandAidAnim = Make(rig, "BandAidAnim", Vector3.zero, typeof(Animator)).GetComponent<Animator>();
        bandAid.newBandAid = Make(rig, "NewBandAid", new Vector2(0, -1), typeof(BoxCollider2D), typeof(Rigidbody2D)).transform;
        // Gravity starts at 0 so the new band aid hangs until release, where the test expects
        // gravityScale 1.
        bandAid.newBandAid.GetComponent<Rigidbody2D>().gravityScale = 0;
        bandAid.newBandAid.gameObject.SetActive(false);
        bandAid.LL = Make(rig, "Loader", Vector3.zero, typeof(LoaderLogic)).GetComponent<LoaderLogic>();
        bandAid.peelOff = Clip("peel");
        bandAid.fallSound = Clip("fall");
        var trigger = Make(rig, "Trigger", Vector3.zero, typeof(BandAidTrigger)).GetComponent<BandAidTrigger>();
        trigger.bandAid = bandAid;
        rig.SetActive(true);
        Frame();

        Press(At(0, 0), At(-0.5f, 0.5f));
        // The small press up and left is expected to set the band aid animator's speed to 2.1.
        AssertPrinted("BandAidAnim sets playSpeed to 2.1");
        // bandAidOver is called directly instead of through a collision, which plays the peel clip
        // and shows the new band aid.
        trigger.bandAidOver();
        AssertPrinted("plays peel");
        Assert.True(bandAid.newBandAid.gameObject.activeSelf);
        Play(0.3f);
        Assert.Equal(7, bandAid.LL.transform.localScale.x, 3);
        // Lifting the finger plays the fall clip and gives the new band aid gravity.
        Touch(TouchPhase.Ended, At(0, 0));
        AssertPrinted("plays fall");
        Assert.Equal(1, bandAid.newBandAid.GetComponent<Rigidbody2D>().gravityScale);
    }
}
