/*
 * Receives the drag messages sent by DragObject. Starting a drag plays the interact sound, moving
 * plays the loop, and holding still or letting go pauses it. Letting go also plays stopSound when
 * one is set.
 */
using UnityEngine;

public class PlaySoundOnDrag : MonoBehaviour 
{
	public AudioSource thisLoopSound;
	public AudioClip stopSound;
	
	public void DragStarted()
	{
		SoundManager.instance.PlayInteractSound();
	}
	
	public void IsGettingDragged()
	{
		if(thisLoopSound)
		{
			if(!thisLoopSound.isPlaying)
			{
				thisLoopSound.Play();
			}
			else
			{
				thisLoopSound.UnPause();
			}
		}
	}
	
	public void StoppedGettingDragged()
	{
		if(thisLoopSound)
		{
			thisLoopSound.Pause();
		}
	}
	
	
	
	public void DragStopped()
	{
		
		if(thisLoopSound)
		{
			thisLoopSound.Pause();
		}
		
		if(stopSound)
		{
			SoundManager.instance.PlaySingle(stopSound);
		}
	}
}
