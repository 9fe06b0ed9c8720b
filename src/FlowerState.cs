/*
 * Drives a flower's grow animation and grow sound. Grow, called on each beam hit, runs both at
 * half animation speed, and StopGrow pauses them. Once DoneGrowing has been called, Grow pauses
 * them as well.
 */
using UnityEngine;

public class FlowerState : MonoBehaviour 
{
	public Animator anim;
	
	public bool doneGrowing;
	public AudioSource flowerGrowAudio;
	public AudioClip advance_01;
	
	private bool firstGrow = true;
	
	public void Grow()
	{
		if(!doneGrowing)
		{
			// advance_01 plays through SoundManager only on the first Grow.
			if(firstGrow)
			{
				firstGrow = false;
				SoundManager.instance.PlaySingle(advance_01);
			}
			
			if(!flowerGrowAudio.isPlaying && flowerGrowAudio.time == 0)
			{
				flowerGrowAudio.Play();
			}
			
			else
			{
				flowerGrowAudio.UnPause();
			}
			anim.SetFloat("playSpeed" , 0.5f);
		}
		else
		{
			flowerGrowAudio.Pause();
			anim.SetFloat("playSpeed" , 0.0f);
		}
	}
	
	public void StopGrow()
	{
		flowerGrowAudio.Pause();
		anim.SetFloat("playSpeed" , 0.0f);
	}
	
	public void DoneGrowing()
	{
		doneGrowing = true;
	}
}
