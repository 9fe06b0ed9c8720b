/*
 * Plays the interact sound when a drag starts. On release, if StayInHand still holds the ball, its
 * local height sets the throw through EnableRB, and the release clip plays either way.
 */
using UnityEngine;

public class ReleaseBallAfterDrag : MonoBehaviour {
	public AudioClip releaseClip;
	public StayInHand _stayInHand;
	public float height;
 
    private void DragStarted()
    {
        SoundManager.instance.PlayInteractSound();
    }
 
	private void DragStopped()
	{
        if (_stayInHand.inHand)
        {
            height = this.transform.localPosition.y;
            _stayInHand.EnableRB(height);
        }

        SoundManager.instance.PlaySingle(releaseClip);
    }
}
