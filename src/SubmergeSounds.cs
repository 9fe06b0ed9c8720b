/*
 * Plays one of two clips through SoundManager when a collider whose name matches the name field
 * enters this trigger. It plays secondClip if its SquareBehaviour has been dragged, thisClip
 * otherwise, and nothing if the object has just spawned.
 */
using UnityEngine;
using System.Collections;

public class SubmergeSounds : MonoBehaviour 
{

	public AudioClip thisClip;
	public AudioClip secondClip;
	
	private bool shouldPlay = true;
	public string name = "Square";
	

	void OnTriggerEnter2D(Collider2D other)
	{
		if(shouldPlay)
		{
			if(other.name == name)
			{
				// The entering object must carry a SquareBehaviour.
				if(other.GetComponent<SquareBehaviour>().justspawned)
				{
					return;
				}
				
				if(other.GetComponent<SquareBehaviour>().hasBeenDragged)
				{
					SoundManager.instance.PlaySingle(secondClip);
				}
				else
				{
					SoundManager.instance.PlaySingle(thisClip);
				}
			}
		}
	}
	
	IEnumerator DelayNextSound()
	{
		yield return new WaitForSeconds(0.5f);
		shouldPlay = true;
	}
}
