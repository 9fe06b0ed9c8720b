/*
 * Plays the audio source once, the first time a collider tagged "Speler" enters this trigger;
 * later entries are ignored.
 */
using UnityEngine;

public class EnableCrankLoop : MonoBehaviour 
{
	public AudioSource audioSource;
	
	private bool hasPlayed;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(!hasPlayed)
		{
			if(other.CompareTag("Speler"))
			{
				hasPlayed = true;
				audioSource.Play();
			}
		}
	}
}
