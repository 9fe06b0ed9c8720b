using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMechanicsTests : HostTest
{
    [Fact]
    public void VaseLevel()
    {
        Level();
        var touchStates = new GameObject("TouchStates", typeof(TouchStates_00)).GetComponent<TouchStates_00>();
        touchStates.Shake = Make("Shake", new Vector3(0, 0, -1), typeof(BoxCollider), typeof(CanvasGroup));
        touchStates.Shake.transform.localScale = new Vector3(10, 10, 1);
        touchStates.vaas = Make("Vaas", new Vector3(2, -2, 0), typeof(Animator)).GetComponent<Animator>();
        Make("VaseBtn", new Vector3(2, -2, 0), typeof(BoxCollider));
        touchStates.finishPos = Make("Finish", new Vector3(2, -1, 0)).transform;
        touchStates.black = Black();
        touchStates.flowerGrow = Clip("grow", 0.01f);
        touchStates.win = Clip("win", 0.01f);
        touchStates.ball = Ball("Ball", new Vector3(2, -2.5f, 0));
        Make("VaseTrigger", Vector3.zero, typeof(MakeVaseClickable)).GetComponent<MakeVaseClickable>().TS = touchStates;
        GameObject slider = new GameObject("Slider", typeof(RectTransform), typeof(Button));
        slider.tag = "DraggableHorizontal";
        Engine.Frame(1 / 60f);
        Assert.True(touchStates.Shake.activeSelf);
        Assert.Equal(0, Time.timeScale);

        Click(At(0, 0));
        Assert.Equal(1, Time.timeScale);
        Assert.True(PlayerPrefs.HasKey("firstTime"));
        Engine.Play(0.5f);
        Assert.True(touchStates.Shake == null);

        var events = GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>();
        events.SetSelectedGameObject(slider);
        Press(At(0, 0), At(0.1f, 0));
        Touch(TouchPhase.Ended, At(0.1f, 0));
        Assert.Equal(17, slider.GetComponent<RectTransform>().anchoredPosition.x, 3);
        events.SetSelectedGameObject(null);

        Click(At(2, -2));
        Assert.DoesNotContain("plays grow", Printed);
        GameObject.Find("VaseTrigger").SendMessage("OnTriggerEnter2D", touchStates.ball.GetComponent<Collider2D>());
        Click(At(2, -2));
        Assert.Contains("SoundManager plays grow", Printed);
        Assert.Contains("Vaas animates Vaas", Printed);
        Engine.Play(0.7f);
        Assert.Equal(new Vector3(2, -1, 0), touchStates.ball.transform.position);
        Assert.Contains("SoundManager plays win", Printed);
        Engine.Play(2f);
        Assert.Equal(1, PlayerPrefs.GetInt("highestLevelId"));
        Assert.Contains("Scene loaded: Splash", Printed);
    }

    [Fact]
    public void LampSwitchLightsTheFlower()
    {
        Level();
        var touchStates = new GameObject("TouchStates", typeof(TouchStates_Level01)).GetComponent<TouchStates_Level01>();
        GameObject lampSwitch = Make("Lamp_Knopje", new Vector3(3, -3, 0), typeof(BoxCollider));
        touchStates.standingLampLight = Make("LampLight", new Vector3(0, -3, 0), typeof(SpriteRenderer));
        touchStates.smoke = Make("Smoke", Vector3.zero);
        var lightCollider = Make("LightCollider", Vector3.zero, typeof(PolygonCollider2D), typeof(CreateLightCollider)).GetComponent<CreateLightCollider>();
        touchStates.standingLampColliderScript = lightCollider;
        lightCollider.polygonCollider2d = lightCollider.GetComponent<PolygonCollider2D>();
        lightCollider.hitPoints = new LightRaycast[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject ray = Make("Ray" + i, new Vector3(i - 1, -3, 0), i == 1 ? typeof(BurnFlower) : typeof(LightRaycast));
            ray.transform.parent = touchStates.standingLampLight.transform;
            lightCollider.hitPoints[i] = ray.GetComponent<LightRaycast>();
            lightCollider.hitPoints[i].ignoreMask = -1;
        }
        lightCollider.Cast_01 = lightCollider.Cast_02 = lightCollider.Cast_03 = touchStates.standingLampLight.transform;
        var burn = (BurnFlower)lightCollider.hitPoints[1];
        burn.smoke = touchStates.smoke;
        var flower = Make("Bloem", new Vector3(0, 2, 0), typeof(Animator), typeof(AudioSource), typeof(FlowerState)).GetComponent<FlowerState>();
        flower.anim = flower.GetComponent<Animator>();
        flower.flowerGrowAudio = flower.GetComponent<AudioSource>();
        flower.flowerGrowAudio.clip = Clip("growing", 60);
        flower.advance_01 = Clip("advance", 0.01f);
        Transform petal = Make("Petal", new Vector3(0, 2, 0), typeof(BoxCollider2D)).transform;
        petal.localScale = new Vector3(3, 1, 1);
        petal.parent = flower.transform;
        touchStates.standingLampLight.SetActive(false);
        touchStates.smoke.SetActive(false);
        lightCollider.isOn = false;
        Engine.Frame(1 / 60f);

        Click(At(3, -3));
        Assert.Contains("SoundManager plays L2_light switch_on", Printed);
        Engine.Play(0.3f);
        Assert.Equal(0.173f, lampSwitch.transform.localPosition.x, 3);
        Assert.True(touchStates.standingLampLight.GetComponent<SpriteRenderer>().enabled);
        Assert.True(lightCollider.polygonCollider2d.enabled);
        Assert.Equal(new Vector2(1, 1.5f), lightCollider.polygonCollider2d.points[5]);
        Assert.Contains("Bloem sets playSpeed to 0.5", Printed);
        Assert.Equal(1, Count("SoundManager plays advance"));
        Assert.True(flower.flowerGrowAudio.isPlaying);
        Assert.True(touchStates.smoke.activeSelf);
        Assert.Equal(new Vector3(0, 1.5f, 0), touchStates.smoke.transform.position);
        flower.DoneGrowing();
        Engine.Frame(1 / 60f);
        Assert.False(flower.flowerGrowAudio.isPlaying);

        Click(At(0.173f, -3));
        Engine.Play(0.3f);
        Assert.Contains("SoundManager plays L2_light switch_off", Printed);
        Assert.False(touchStates.standingLampLight.activeSelf || touchStates.smoke.activeSelf);
        Assert.False(lightCollider.polygonCollider2d.enabled);
        Assert.Equal(-0.164f, lampSwitch.transform.localPosition.x, 3);
    }

    [Fact]
    public void SunMovesWithinLimitsAndAdvancesTheBar()
    {
        Level();
        var rig = new GameObject("Sun");
        rig.SetActive(false);
        GameObject handle = Make(rig, "SunHandle", new Vector3(3, 2, 0), typeof(BoxCollider), typeof(MoveSun));
        handle.tag = "DragObj";
        var sun = handle.GetComponent<MoveSun>();
        sun.sunObject = Make(rig, "SunObject", new Vector3(3, 2, 0)).transform;
        sun.sunLight = Make(rig, "SunLight", Vector3.zero, typeof(BoxCollider2D)).GetComponent<Collider2D>();
        sun.doorBlackSprite = Make(rig, "DoorBlack", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        sun.LL = Make(rig, "Loader", Vector3.zero, typeof(LoaderLogic)).GetComponent<LoaderLogic>();
        sun.maxXPos = 4;
        sun.minXPos = -3;
        rig.SetActive(true);
        Engine.Frame(1 / 60f);

        Press(At(3, 2), At(6, 2));
        Hold(At(6, 2), 1);
        Assert.Equal(3.9f, handle.transform.position.x, 3);
        Assert.Equal(3.9f, sun.sunObject.position.x, 2);
        Assert.Equal(-6, sun.doorBlackSprite.sortingOrder);
        Assert.NotEqual(0, sun.sunObject.eulerAngles.z);
        Hold(At(-2, 2), 1);
        Assert.Equal(-2, sun.sunObject.position.x, 2);
        Assert.Equal(0, sun.doorBlackSprite.sortingOrder);
        Assert.False(sun.sunLight.gameObject.activeSelf);
        Assert.Equal(7, sun.LL.transform.localScale.x, 3);
        Touch(TouchPhase.Ended, At(-2, 2));
        Engine.Play(0.6f);
        Assert.Equal(-2.9f, handle.transform.position.x, 3);
        Assert.Equal(7, sun.LL.transform.localScale.x, 3);
    }

    [Fact]
    public void BandAidPeelsAndFalls()
    {
        Level();
        var rig = new GameObject("BandAid");
        rig.SetActive(false);
        GameObject handle = Make(rig, "BandAidHandle", new Vector3(0, 0, 0), typeof(BoxCollider), typeof(BandAid), typeof(PutDragOnFollowObj));
        handle.tag = "DragObj";
        var bandAid = handle.GetComponent<BandAid>();
        bandAid.bandAidAnim = Make(rig, "BandAidAnim", Vector3.zero, typeof(Animator)).GetComponent<Animator>();
        bandAid.newBandAid = Make(rig, "NewBandAid", new Vector3(0, -1, 0), typeof(BoxCollider2D), typeof(Rigidbody2D)).transform;
        bandAid.newBandAid.GetComponent<Rigidbody2D>().gravityScale = 0;
        bandAid.newBandAid.gameObject.SetActive(false);
        bandAid.LL = Make(rig, "Loader", Vector3.zero, typeof(LoaderLogic)).GetComponent<LoaderLogic>();
        bandAid.peelOff = Clip("peel", 0.01f);
        bandAid.fallSound = Clip("fall", 0.01f);
        var trigger = Make(rig, "Trigger", Vector3.zero, typeof(BandAidTrigger)).GetComponent<BandAidTrigger>();
        trigger.bandAid = bandAid;
        rig.SetActive(true);
        Engine.Frame(1 / 60f);
        Assert.Contains("BandAidAnim animates BandAid from 0.2", Printed);

        Press(At(0, 0), At(-0.5f, 0.5f));
        Assert.Contains("BandAidAnim sets playSpeed to 2.1", Printed);
        Touch(TouchPhase.Moved, At(0, 0));
        Assert.Contains("BandAidAnim sets playSpeed to -2.1", Printed);
        trigger.bandAidOver();
        Assert.Contains("SoundManager plays peel", Printed);
        Assert.True(bandAid.newBandAid.gameObject.activeSelf);
        Assert.False(bandAid.bandAidAnim.gameObject.activeSelf);
        Engine.Play(0.3f);
        Assert.Equal(7, bandAid.LL.transform.localScale.x, 3);
        Touch(TouchPhase.Ended, At(0, 0));
        Assert.Contains("SoundManager plays fall", Printed);
        Assert.True(bandAid.newBandAid.GetComponent<Collider2D>().isTrigger);
        Assert.Equal(1, bandAid.newBandAid.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(bandAid.newBandAid.position, handle.transform.position);
    }
}
