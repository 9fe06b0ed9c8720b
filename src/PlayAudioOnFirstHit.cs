/*
 * Plays thisAudio once through SoundManager when a collider tagged "Speler" first enters this
 * trigger; hasPlayed blocks any repeat.
 */
using UnityEngine;

public class PlayAudioOnFirstHit : MonoBehaviour 
{
	public AudioClip thisAudio;
	
	private bool hasPlayed;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(!hasPlayed)
		{
			if(other.CompareTag("Speler"))
			{
				hasPlayed = true;
				SoundManager.instance.PlaySingle(thisAudio);
			}
		}
	}
}
