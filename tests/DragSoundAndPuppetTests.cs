using UnityEngine;
using Xunit;

public class DragSoundAndPuppetTests : HostTest
{
    [Fact]
    public void DragSoundsLoopWhileMoving()
    {
        Level();
        GameObject crank = Draggable("Crank", Vector3.zero, typeof(AudioSource), typeof(PlaySoundOnDrag));
        var sound = crank.GetComponent<PlaySoundOnDrag>();
        sound.thisLoopSound = crank.GetComponent<AudioSource>();
        sound.thisLoopSound.clip = Clip("creak", 10);
        sound.stopSound = Clip("clack", 0.01f);
        GameObject limb = Draggable("Limb", new Vector3(3, 0, 0), typeof(PlaySoundOnLimbDrag));
        var limbSound = limb.GetComponent<PlaySoundOnLimbDrag>();
        limbSound.dragRight = Clip("right", 0.01f);
        limbSound.dragDown = Clip("down", 0.01f);
        Engine.Play(1.1f);

        Press(At(0, 0), At(1, 0));
        Assert.Contains("SoundManager plays interact_0", Printed);
        Assert.True(sound.thisLoopSound.isPlaying);
        Hold(At(1, 0), 0.1f);
        Assert.False(sound.thisLoopSound.isPlaying);
        Touch(TouchPhase.Moved, At(2, 0));
        Assert.Equal(2, Count("Crank plays creak"));
        Touch(TouchPhase.Ended, At(2, 0));
        Assert.False(sound.thisLoopSound.isPlaying);
        Assert.Contains("SoundManager plays clack", Printed);

        Press(At(3, 0), At(2, 0));
        Assert.Contains("SoundManager plays right", Printed);
        Touch(TouchPhase.Moved, At(2, 1));
        Assert.Contains("SoundManager plays down", Printed);
    }

    [Fact]
    public void PuppetFollowsTheDragWithinItsLimits()
    {
        Level();
        var rig = new GameObject("Puppet");
        rig.SetActive(false);
        Transform Part(string name, Vector3 position)
        {
            GameObject part = Make(name, position);
            part.transform.parent = rig.transform;
            return part.transform;
        }
        Transform hand = Part("Hand", new Vector3(3, 0, 0));
        var dragHand = hand.gameObject.AddComponent<DragHand>();
        dragHand.HandIk = Part("HandIK", Vector3.zero);
        dragHand.MaxRot = 45;
        dragHand.rotSpeed = 10;
        Transform head = Part("Head", Vector3.zero);
        var dragHead = head.gameObject.AddComponent<DragHead>();
        dragHead.dragHand = dragHand;
        dragHead.body = Part("Body", new Vector3(0, -2, 0));
        dragHead.armIK = Part("ArmIK", new Vector3(1, -1, 0));
        dragHead.leftArmRotation = Part("LeftArm", Vector3.zero);
        dragHead.leftArmRotation.localEulerAngles = new Vector3(0, 0, 30);
        dragHead.rightArmRotation = Part("RightArm", Vector3.zero);
        dragHead.rightArmMovement = Part("RightArmMovement", Vector3.zero);
        dragHead.maxYPos = 2;
        dragHead.minYPos = -2;
        dragHead.armX = 1;
        dragHead.armY = 0.5f;
        foreach (Transform handle in new[] { hand, head })
        {
            handle.gameObject.AddComponent<BoxCollider>();
            handle.tag = "DragObj";
        }
        rig.SetActive(true);
        Engine.Frame(1 / 60f);

        Press(At(0, 0), At(0, 1));
        Hold(At(0, 5), 1);
        Assert.Equal(new Vector3(0, 1.9f, 0), head.position);
        Assert.Equal(-0.1f, dragHead.body.position.y, 2);
        Assert.Equal(-0.9f, dragHead.armIK.localPosition.x, 2);
        Assert.Equal(-0.05f, dragHead.armIK.localPosition.y, 2);
        Assert.Equal(11, dragHead.leftArmRotation.localEulerAngles.z, 2);
        Assert.Equal(9.5f, dragHand.HandIk.localEulerAngles.z, 2);
        Touch(TouchPhase.Ended, At(0, 5));

        Press(At(3, 0), At(2, 0));
        Hold(At(2, 0), 1);
        Assert.Equal(19.5f, dragHand.HandIk.localEulerAngles.z, 2);
        Hold(At(-2, 0), 1);
        Assert.Equal(44, dragHand.HandIk.localEulerAngles.z, 2);
    }
}
