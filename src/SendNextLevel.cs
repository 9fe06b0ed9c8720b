/*
 * Forwards a NextLevel call to the assigned BallBehaviour, so other objects or events can trigger
 * it.
 */
using UnityEngine;

public class SendNextLevel : MonoBehaviour 
{
	public BallBehaviour bb;
	
	public void NextLevel()
	{
		bb.NextLevel();
	}
}
